/*
 * Runs the rhythm minigame with the same flow as the melody one. setPath picks Draco or Hydra,
 * each with 16 stars and expected sounds, and Update moves the camera node by node. plusScore and
 * voidScore record each answer, count the star and reset switchToPlayOn, then either advance the
 * camera or, after the last star, check the score against a threshold. A pass flies the camera to
 * the constellation and leads to scene 5; a fail replays the recorded sounds. nextNode,
 * starCounter and the static playerSelectedNotes link the steps.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class RythmManager : MonoBehaviour {

	/// <summary>
	/// Indexed by sound number 0 to 2, the same numbering as musicalNotesNames.
	/// </summary>
	public AudioClip[]	musicalNotes;
    public string[]     musicalNotesNames;
    /// <summary>
    /// Static; setPath rebuilds it with one slot per star for the bad-ending replay.
    /// </summary>
    static int[]        playerSelectedNotes;
    
    /// <summary>
    /// starCounter holds the stars left and rythmScore the right answers; rythmPass becomes 1 only
    /// after a passing endMinigame, and pathChosen is 1 Draco or 2 Hydra.
    /// </summary>
    public int starCounter, rythmScore,rythmPass, pathChosen, actualPoint;
    public Text scoreCounter, scoreTotal;

    public GameObject theWishCamera, goodSign, badSign, indications, melodyUI, helpPad, badEndingSign;
    public Button understood, playAgain, returnToWelcome;
    public int switchToPlayOn, constellationChosen;
    /// <summary>
    /// Camera stops per path; each array needs at least 16 entries, one per star.
    /// </summary>
    public Vector3[] dracoNodes, hydraNodes;
    public bool cameraMovEnabled, enableEnding;
    /// <summary>
    /// Lets only one stopMovement run at a time although Update starts it every frame.
    /// </summary>
    bool movementStopping;
    /// <summary>
    /// Starts at -1 so setPath brings it to node 0; it also indexes playerSelectedNotes for the
    /// current star.
    /// </summary>
    public int nextNode;
    public int noteWasPlayed;
    public int[] correctAnswersDraco;
    public int[] correctAnswersHydra;
    public int[] correctAnswersGeneral;

    /// <summary>
    /// Static result kept across scene loads: 0 after a fail, otherwise 1 or 2.
    /// </summary>
    public static int rythmMinigameResult;

    // Use this for initialization
    void Start () 
    {
        cameraMovEnabled = false;
        nextNode = -1;

        starCounter = 0;

        rythmScore = 0;

        rythmPass = 0;

        switchToPlayOn = 0;

        // Sound names by index; the expected answers below use only 1 and 2.
        musicalNotesNames = new string [3];
        
        musicalNotesNames[0] = "Broken";
        musicalNotesNames[1] = "Kick";
        musicalNotesNames[2] = "Snare";


        // Expected sound per star for each path, 16 each, indexed by star number.
        correctAnswersDraco = new int [16];

        correctAnswersDraco[0] = 2;
        correctAnswersDraco[1] = 2;
        correctAnswersDraco[2] = 1;
        correctAnswersDraco[3] = 1;
        correctAnswersDraco[4] = 1;
        correctAnswersDraco[5] = 2;
        correctAnswersDraco[6] = 1;
        correctAnswersDraco[7] = 1;
        correctAnswersDraco[8] = 1;
        correctAnswersDraco[9] = 2;
        correctAnswersDraco[10] = 2;
        correctAnswersDraco[11] = 1;
        correctAnswersDraco[12] = 2;
        correctAnswersDraco[13] = 1;
        correctAnswersDraco[14] = 2;
        correctAnswersDraco[15] = 1;

        correctAnswersHydra = new int [16];

        correctAnswersHydra[0] = 1;
        correctAnswersHydra[1] = 1;
        correctAnswersHydra[2] = 1;
        correctAnswersHydra[3] = 2;
        correctAnswersHydra[4] = 1;
        correctAnswersHydra[5] = 1;
        correctAnswersHydra[6] = 1;
        correctAnswersHydra[7] = 2;
        correctAnswersHydra[8] = 1;
        correctAnswersHydra[9] = 2;
        correctAnswersHydra[10] = 2;
        correctAnswersHydra[11] = 1;
        correctAnswersHydra[12] = 2;
        correctAnswersHydra[13] = 1;
        correctAnswersHydra[14] = 1;
        correctAnswersHydra[15] = 2;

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
        // Stores the target in UIStartManager.sceneToLoad for LoadLevelGeneral to read, then loads
        // build index 1; restart targets 4.
        UIStartManager.sceneToLoad = 4;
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
        scoreCounter.GetComponent<Text>().text = rythmScore.ToString();

        if(cameraMovEnabled == true)
        {
            if(pathChosen == 1)
            {
            // Moves at 2 units per second, and stopMovement halts it after 2 seconds, so one leg
            // covers at most 4 units.
            theWishCamera.transform.position = Vector3.MoveTowards(theWishCamera.transform.position, dracoNodes[nextNode],2.0f* Time.deltaTime);
            // Started every frame, but the guard lets only the first call run.
            StartCoroutine(stopMovement());
            }
            else if(pathChosen == 2)
            {
            theWishCamera.transform.position = Vector3.MoveTowards(theWishCamera.transform.position, hydraNodes[nextNode],2.0f* Time.deltaTime);
            StartCoroutine(stopMovement());
            }
        }

        if (enableEnding == true)
        {
            if (pathChosen == 1)
            {
                //Draco
                indications.SetActive(true);
                indications.GetComponent<Text>().text = "Constellation: Draco";
                // Ending flight to a fixed view at 100 units per second for Draco and 150 for
                // Hydra.
                theWishCamera.transform.position = Vector3.MoveTowards(theWishCamera.transform.position, new Vector3(4.4f, 124.2f, -12.5f), 100.0f * Time.deltaTime);
                StartCoroutine(stopEnding());
            }
            else if (pathChosen == 2)
            {
                //Hydra
                indications.SetActive(true);
                indications.GetComponent<Text>().text = "Constellation: Hydra";
                theWishCamera.transform.position = Vector3.MoveTowards(theWishCamera.transform.position, new Vector3(-6.7f, 124.2f, -17.7f), 150.0f * Time.deltaTime);
                StartCoroutine(stopEnding());
            }

        }
        

	}

    /// <summary>
    /// After 2 seconds it stops the camera, clears the guard and shows the click prompt for 1.5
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
        indications.GetComponent<Text>().text = "Click the Star to Start!" ;
        yield return new WaitForSeconds(1.5f);
        indications.SetActive(false);

    }

    /// <summary>
    /// After 2 seconds it changes the message; after 4 more it clears enableEnding and loads scene
    /// 5 by way of build index 1.
    /// </summary>
    public IEnumerator stopEnding()
    {
        yield return new WaitForSeconds(2.0f);
        indications.GetComponent<Text>().text = "Let's go to your Ending!!";
        yield return new WaitForSeconds(4.0f);
        enableEnding = false;
        UIStartManager.sceneToLoad = 5;
        Application.LoadLevel(1);
    }

    /// <summary>
    /// Both paths set 16 stars, step nextNode from -1 to 0 and start the camera; any other path
    /// leaves starCounter unchanged.
    /// </summary>
    public void setPath(int path)
    {
        if(path == 1)
        {
        starCounter = 16;
        scoreTotal.GetComponent<Text>().text = "/" + 16;
        nextNode++;
        cameraMovEnabled = true;
        }
        else if (path == 2)
        {
        starCounter = 16;
        scoreTotal.GetComponent<Text>().text = "/" + 16;
        nextNode++;
        cameraMovEnabled = true;

        }


        // Sized by starCounter, and the loop copies the chosen path's expected sounds.
        correctAnswersGeneral = new int[starCounter];
        playerSelectedNotes = new int[starCounter];

        for (int i = 0; i <= starCounter - 1; i++)
        {
            if (path == 1)
            {
                correctAnswersGeneral[i] = correctAnswersDraco[i];
            }
            else if (path == 2)
            {
                correctAnswersGeneral[i] = correctAnswersHydra[i];
            }

        }

        pathChosen = path;
    }

    public void plusScore(int playedNote)
    {
        StartCoroutine(addScore(playedNote));
    }

    public void voidScore(int playedNote)
    {
        StartCoroutine(noScore(playedNote));
    }

    /// <summary>
    /// Hides the UI and shows the good sign for 1 second, then records the sound, raises the score
    /// and resets switchToPlayOn to 0.
    /// </summary>
    public IEnumerator addScore (int playedNote)
        {
            Debug.Log("plusScore!");
            
            starCounter--;
            melodyUI.SetActive(false);
            goodSign.SetActive(true);
            yield return new WaitForSeconds(1.0f);
            goodSign.SetActive(false);

            playerSelectedNotes[nextNode] = playedNote;

            rythmScore++;

            switchToPlayOn = 0;
            
            
            // The sixteenth answer brings starCounter to 0 and ends the game instead of moving the
            // camera.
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
        /// Works like addScore with the bad sign and no score gain; the sound is still recorded.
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

            switchToPlayOn = 0;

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
    /// After 1 second, advancing nextNode and enabling movement sends Update to the next node.
    /// </summary>
    public IEnumerator moveCameraNextPoint()
    {
        yield return new WaitForSeconds(1.0f);
        nextNode++;
        cameraMovEnabled = true;
    }

    /// <summary>
    /// Both paths need 12 of 16 correct; a pass sets the result to the path number and a fail sets
    /// 0.
    /// </summary>
    public IEnumerator endMinigame()
    {
        float scoreMin;
          if(pathChosen == 1)
        {
            scoreMin = 12.0f;
         if (rythmScore >= scoreMin)
        {
            Debug.Log("Encontro el final Draco!");
            rythmPass = 1;
            constellationChosen = 1;
            rythmMinigameResult = 1;
        }
        else
        {
            rythmPass = 0;
            rythmMinigameResult = 0;
        }
        }
        else if(pathChosen ==2)
        {
            scoreMin = 12f;
            if (rythmScore >= scoreMin)
        {
            Debug.Log("Encontro el final Hydra!");
            rythmPass = 1;
            constellationChosen = 2;
            rythmMinigameResult = 2;
        }
        else
        {
            rythmPass = 0;
            rythmMinigameResult = 0;
        }   
        }
        

        // After 1 second, a pass starts the ending flight and a fail starts badEndingPlay.
        yield return new WaitForSeconds(1.0f);

        if(rythmPass == 1)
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
    /// Shows the bad-ending sign, then plays each recorded sound in order, yielding every frame
    /// until a clip stops before the next.
    /// </summary>
    public IEnumerator badEndingPlay()
    {
        Debug.Log("NO ES UN RITMO INTERESANTE :V");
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
