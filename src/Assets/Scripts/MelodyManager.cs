/*
 * Runs the melody minigame. setPath fixes the constellation, star count and expected notes, and
 * Update glides the camera toward the current node each frame. Each answered star ends in
 * plusScore or voidScore, which record the note, count the star, and then either move the camera
 * on or, after the last star, compare the score with the path's threshold. A pass flies the camera
 * to the constellation and loads the next level through scene 1; a fail replays the player's
 * notes. nextNode, starCounter and the static playerSelectedNotes tie these steps together.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class MelodyManager : MonoBehaviour {

	/// <summary>
	/// Indexed by note number; distractor notes are drawn from 0 to 11, so at least 12 clips are
	/// needed.
	/// </summary>
	public AudioClip[]	musicalNotes;
    public string[]     musicalNotesNames;
    /// <summary>
    /// Static, and rebuilt by setPath with one slot per star; it holds the note chosen at each star
    /// for the bad-ending replay.
    /// </summary>
    static int[]        playerSelectedNotes;
    
    /// <summary>
    /// starCounter holds the stars still to answer and melodyScore the correct answers; melodyPass
    /// becomes 1 only after a passing endMinigame, and pathChosen is 1 Lupus, 2 Capricorn or 3
    /// Taurus.
    /// </summary>
    public int starCounter, melodyScore,melodyPass, pathChosen, actualPoint;
    public Text scoreCounter, scoreTotal;

    public GameObject theWishCamera, goodSign, badSign, indications, melodyUI, helpPad, badEndingSign;
    public Button understood, playAgain, returnToWelcome;
    public int switchToPlayOn, constellationChosen;
    /// <summary>
    /// Camera stops per path, visited in order through nextNode; each array needs at least as many
    /// entries as its path has stars.
    /// </summary>
    public Vector3[] lupusNodes, capricornNodes, taurusNodes;
    public bool cameraMovEnabled, enableEnding;
    /// <summary>
    /// Lets only one stopMovement run at a time although Update starts it every frame.
    /// </summary>
    bool movementStopping;
    /// <summary>
    /// Starts at -1 so the first setPath brings it to node 0; it is also the playerSelectedNotes
    /// slot of the star being answered.
    /// </summary>
    public int nextNode;
    public int[] correctAnswersLupus;
    public int[] correctAnswersCapri;
    public int[] correctAnswersTaurus;
    public int[] correctAnswersGeneral;

    /// <summary>
    /// Static, so it outlives this scene: 0 after a fail, otherwise the path number 1 to 3.
    /// </summary>
    public static int melodyMinigameResult;

    // Use this for initialization
    void Start () 
    {
        cameraMovEnabled = false;
        nextNode = -1;

        starCounter = 0;

        melodyScore = 0;

        melodyPass = 0;

        switchToPlayOn = 0;

        // Names in semitone order, from 0 for C to 11 for B.
        musicalNotesNames = new string [12];
        
        musicalNotesNames[0] = "C";
        musicalNotesNames[1] = "C#";
        musicalNotesNames[2] = "D";
        musicalNotesNames[3] = "D#";
        musicalNotesNames[4] = "E";
        musicalNotesNames[5] = "F";
        musicalNotesNames[6] = "F#";
        musicalNotesNames[7] = "G";
        musicalNotesNames[8] = "G#";
        musicalNotesNames[9] = "A";
        musicalNotesNames[10] = "A#";
        musicalNotesNames[11] = "B";

        // Expected note per star, indexed by star number; the lengths 10, 12 and 11 match the star
        // counts set in setPath.
        correctAnswersLupus = new int [10];

        correctAnswersLupus[0] = 4;
        correctAnswersLupus[1] = 3;
        correctAnswersLupus[2] = 7;
        correctAnswersLupus[3] = 6;
        correctAnswersLupus[4] = 4;
        correctAnswersLupus[5] = 1;
        correctAnswersLupus[6] = 7;
        correctAnswersLupus[7] = 8;
        correctAnswersLupus[8] = 7;
        correctAnswersLupus[9] = 4;


        correctAnswersCapri = new int [12];

        correctAnswersCapri[0] = 8;
        correctAnswersCapri[1] = 10;
        correctAnswersCapri[2] = 1;
        correctAnswersCapri[3] = 4;
        correctAnswersCapri[4] = 3;
        correctAnswersCapri[5] = 7;
        correctAnswersCapri[6] = 3;
        correctAnswersCapri[7] = 8;
        correctAnswersCapri[8] = 11;
        correctAnswersCapri[9] = 0;
        correctAnswersCapri[10] = 1;
        correctAnswersCapri[11] = 6;


        correctAnswersTaurus = new int [11];

        correctAnswersTaurus[0] = 6;
        correctAnswersTaurus[1] = 3;
        correctAnswersTaurus[2] = 1;
        correctAnswersTaurus[3] = 3;
        correctAnswersTaurus[4] = 10;
        correctAnswersTaurus[5] = 8;
        correctAnswersTaurus[6] = 3;
        correctAnswersTaurus[7] = 10;
        correctAnswersTaurus[8] = 11;
        correctAnswersTaurus[9] = 3;
        correctAnswersTaurus[10] = 10;

        // The help panel opens first, and the understood button hides it.
        helpPad.SetActive(true);

        understood.onClick.AddListener(initializeGame);
        playAgain.onClick.AddListener(restartScene);
        returnToWelcome.onClick.AddListener(backToWelcomeScreen);

    }

    void initializeGame()
        {
            helpPad.SetActive(false);
        }

    void restartScene()
    {
        // Both buttons store a target in UIStartManager.sceneToLoad, which LoadLevelGeneral reads
        // on start, and then load build index 1; restart targets 2 and the welcome screen targets
        // 0.
        UIStartManager.sceneToLoad = 2;
        Application.LoadLevel(1);
    }

    void backToWelcomeScreen()
    {
        UIStartManager.sceneToLoad = 0;
        Application.LoadLevel(1);
    }
	
	// Update is called once per frame
	void Update () 
    {
        scoreCounter.GetComponent<Text>().text = melodyScore.ToString();

        if(cameraMovEnabled == true)
        {
            if(pathChosen == 1)
            {
            // Moves at 2 units per second, and stopMovement halts it after 2 seconds, so one leg
            // covers at most 4 units.
            theWishCamera.transform.position = Vector3.MoveTowards(theWishCamera.transform.position, lupusNodes[nextNode],2.0f* Time.deltaTime);
            // Started every frame, but the movementStopping guard lets only the first call
            // proceed.
            StartCoroutine(stopMovement());
            }
            else if(pathChosen == 2)
            {
            theWishCamera.transform.position = Vector3.MoveTowards(theWishCamera.transform.position, capricornNodes[nextNode],2.0f* Time.deltaTime);
            StartCoroutine(stopMovement());
            } 
            else if(pathChosen == 3)
            {
            theWishCamera.transform.position = Vector3.MoveTowards(theWishCamera.transform.position, taurusNodes[nextNode],2.0f* Time.deltaTime);
            StartCoroutine(stopMovement());
            }
        }

        if (enableEnding == true)
        {
            if (pathChosen == 1)
            {
                //Lupus
                indications.SetActive(true);
                indications.GetComponent<Text>().text = "Constellation: Lupus";
                // Ending flight toward a fixed view per constellation, at 30 units per second here
                // and 40 for the other two.
                theWishCamera.transform.position = Vector3.MoveTowards(theWishCamera.transform.position, new Vector3(2.9f, 57.3f, -13.8f), 30.0f * Time.deltaTime);
                StartCoroutine(stopEnding());
            }
            else if (pathChosen == 2)
            {
                //Capricorn
                indications.SetActive(true);
                indications.GetComponent<Text>().text = "Constellation: Capricorn";
                theWishCamera.transform.position = Vector3.MoveTowards(theWishCamera.transform.position, new Vector3(-2.9f, 99.4f, -20.2f), 40.0f * Time.deltaTime);
                StartCoroutine(stopEnding());
            }
            else if (pathChosen == 3)
            {
                //Taurus
                indications.SetActive(true);
                indications.GetComponent<Text>().text = "Constellation: Taurus";
                theWishCamera.transform.position = Vector3.MoveTowards(theWishCamera.transform.position, new Vector3(-5.2f, 66.8f, -12.5f), 40.0f * Time.deltaTime);
                StartCoroutine(stopEnding());
            }

        }

	}

    /// <summary>
    /// Waits 2 seconds, stops the camera and clears the guard, then shows the indications for 1.5
    /// seconds.
    /// </summary>
    public IEnumerator stopMovement()
    {
        if (movementStopping) yield break;
        movementStopping = true;
        yield return new WaitForSeconds(2.0f);
        cameraMovEnabled = false;
        movementStopping = false;
        indications.SetActive(true);
        yield return new WaitForSeconds(1.5f);
        indications.SetActive(false);

    }

    /// <summary>
    /// After 2 seconds it changes the message; after 4 more it clears enableEnding and loads scene
    /// 3 by way of build index 1.
    /// </summary>
    public IEnumerator stopEnding()
    {
        yield return new WaitForSeconds(2.0f);
        indications.GetComponent<Text>().text = "Let's go to the Next Level";
        yield return new WaitForSeconds(4.0f);
        enableEnding = false;
        UIStartManager.sceneToLoad = 3;
        Application.LoadLevel(1);
    }

    /// <summary>
    /// Sets up a round: the star count and total label for the path, nextNode from -1 to 0, and
    /// camera movement on. A path outside 1 to 3 leaves starCounter unchanged.
    /// </summary>
    public void setPath(int path)
    {
        if(path == 1)
        {
        starCounter = 10;
        scoreTotal.GetComponent<Text>().text = "/" + 10;
        nextNode++;
        cameraMovEnabled = true;
         }
        else if (path == 2)
        {
        starCounter = 12;
        scoreTotal.GetComponent<Text>().text = "/" + 12;
        nextNode++;
        cameraMovEnabled = true;

        }
        else if (path == 3)
        {
        starCounter = 11;
        scoreTotal.GetComponent<Text>().text = "/" + 11;
        nextNode++;
        cameraMovEnabled = true;
        }

        // Both arrays are sized by starCounter, and the loop copies that many expected notes, for
        // example 10 for Lupus.
        correctAnswersGeneral = new int[starCounter];
        playerSelectedNotes = new int[starCounter];

        for (int i = 0; i <= starCounter - 1; i++)
        {
            if (path == 1)
            {
                correctAnswersGeneral[i] = correctAnswersLupus[i];
            }
            else if (path == 2)
            {
                correctAnswersGeneral[i] = correctAnswersCapri[i];
            }
            else if (path == 3)
            {
                correctAnswersGeneral[i] = correctAnswersTaurus[i];
            }

        }

        pathChosen = path;
    }

    /// <summary>
    /// Entry points for a right or a wrong answer; each runs as a coroutine so the feedback sign
    /// can stay up for a second.
    /// </summary>
    public void plusScore(int playedNote)
    {
        StartCoroutine(addScore(playedNote));
    }

    public void voidScore(int playedNote)
    {
        StartCoroutine(noScore(playedNote));
    }

    public IEnumerator addScore (int playedNote)
        {
            Debug.Log("plusScore!");
            
            // Hides the question UI and shows the good sign for 1 second, then stores the note in
            // the current node's slot and raises the score.
            starCounter--;
            melodyUI.SetActive(false);
            goodSign.SetActive(true);
            yield return new WaitForSeconds(1.0f);
            goodSign.SetActive(false);

            playerSelectedNotes[nextNode] = playedNote;

            melodyScore++;
            
            
            // With 10 Lupus stars, the tenth answer brings starCounter to 0 and ends the game
            // instead of moving on.
            if(starCounter == 0)
            {
                StartCoroutine(endMinigame());
            }
            else
            {
                StartCoroutine(moveCameraNextPoint());
            }
        }

        /// <summary>
        /// Works like addScore with the bad sign and no score gain; the wrong note is still stored
        /// for the replay.
        /// </summary>
        public IEnumerator noScore(int playedNote)
        {
            Debug.Log("NoScore!");
            starCounter--;
            melodyUI.SetActive(false);
            badSign.SetActive(true);
            yield return new WaitForSeconds(1.0f);
            badSign.SetActive(false);

            playerSelectedNotes[nextNode] = playedNote;

            if(starCounter == 0)
            {
                StartCoroutine(endMinigame());
            }
            else
            {
                StartCoroutine(moveCameraNextPoint());
            }
        }
    /// <summary>
    /// After 1 second, advancing nextNode and enabling movement makes Update head for the next
    /// node.
    /// </summary>
    public IEnumerator moveCameraNextPoint()
    {
        yield return new WaitForSeconds(1.0f);
        nextNode++;
        cameraMovEnabled = true;
    }

    /// <summary>
    /// The score is an integer, so a pass needs 8 of 10 for Lupus (7.5), 9 of 12 for Capricorn and
    /// 9 of 11 for Taurus (8.25).
    /// </summary>
    public IEnumerator endMinigame()
    {
        float scoreMin;
          if(pathChosen == 1)
        {
            scoreMin = 7.5f;
         if (melodyScore >= scoreMin)
        {
            Debug.Log("Encontro el final Lupues!");
            melodyPass = 1;
            constellationChosen = 1;
            melodyMinigameResult = 1;
        }
        else
        {
            melodyPass = 0;
            melodyMinigameResult = 0;

        }
        }
        else if(pathChosen ==2)
        {
            scoreMin = 9.0f;
            if (melodyScore >= scoreMin)
        {
            Debug.Log("Encontro el final Capricorn!");
            melodyPass = 1;
            constellationChosen = 2;
            melodyMinigameResult = 2;
        }
        else
        {
            melodyPass = 0;
            melodyMinigameResult = 0;

        }   
        }
        else if(pathChosen ==3)
        {
            scoreMin = 8.25f;
            if (melodyScore >= scoreMin)
        {
            Debug.Log("Encontro el final! Taurus!");
            melodyPass = 1;
            constellationChosen = 3;
            melodyMinigameResult = 3;
        }
        else
        {
            melodyPass = 0;
            melodyMinigameResult = 0;

        }       
        }

        // After 1 second, a pass sets enableEnding for the flight in Update and a fail starts
        // badEndingPlay.
        yield return new WaitForSeconds(1.0f);

        if(melodyPass == 1)
        {
            enableEnding = true;

        }
        else
        {
            Debug.Log("BAD ENDING!");
            StartCoroutine(badEndingPlay());
        }
        
        
    }

    /// <summary>
    /// Shows the bad-ending sign, then plays every stored note in order on this object's
    /// AudioSource. It yields each frame until a clip stops before starting the next.
    /// </summary>
    public IEnumerator badEndingPlay()
    {
        Debug.Log("NO ES UNA MELODIA INTERESANTE :V");
        badEndingSign.SetActive(true);

        yield return null;

        for(int j = 0; j <= playerSelectedNotes.Length-1 ; j++)
        {
            GetComponent<AudioSource>().clip = musicalNotes[playerSelectedNotes[j]];
            GetComponent<AudioSource>().Play ();

            while (GetComponent<AudioSource>().isPlaying) 
            {
                yield return null;
            }
        }

    }

}
