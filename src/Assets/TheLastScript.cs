/*
 * Builds the end screen from the three minigame results held in static fields of MelodyManager,
 * HarmonyManager and RythmManager. Each result picks a constellation name, a caption, a sprite
 * from images and a two-character ID. The IDs are joined into a song name, and the AudioSource
 * plays the clip in songs with that name. The start button returns to scene 1 and the exit button
 * quits.
 */
using UnityEngine;
using UnityEngine.UI;

public class TheLastScript : MonoBehaviour
{
    public Text playerGet;
    public Text constellationMelody, constellationHarmony, constellationRythm;
    public Text interpretationMelody, interpretationHarmony, interpretationRythm;
    public Image imageMelody, imageHarmony, imageRythm;
    /// <summary>
    /// Slots 0 to 2 serve the melody results, 3 to 5 the harmony results and 6 to 7 the rhythm
    /// results.
    /// </summary>
    public Sprite[] images;
    /// <summary>
    /// Clips are matched by name, not position, against IDs such as "M2A3R1". The loop in Start
    /// reads indices 0 through 17, so at least 18 clips are needed, one for each of the 3×3×2
    /// result combinations.
    /// </summary>
    public AudioClip[] songs;
    public int indexToPlaySong;

    //START BUTTON
    public Button startButton;
    public Button exitButton;

    public string melodyID, harmonyID, rythmID, musicToPlay;

    // Use this for initialization
    void Start()
    {
        startButton.onClick.AddListener(TaskOnClick);

        exitButton.onClick.AddListener(ExitGame);

        playerGet.text = UIStartManager.playerName;

        // A result outside 1 to 3 leaves this text, the sprite and melodyID unchanged.
        if (MelodyManager.melodyMinigameResult == 1)
        {
            constellationMelody.text = "Lupus";
            interpretationMelody.text = "Introvert at heart";
            imageMelody.sprite = images[0];
            melodyID = "M1";
        }
        else if (MelodyManager.melodyMinigameResult == 2)
        {
            constellationMelody.text = "Capricorn";
            interpretationMelody.text = "Just a regular folk";
            imageMelody.sprite = images[1];
            melodyID = "M2";
        }
        else if (MelodyManager.melodyMinigameResult == 3)
        {
            constellationMelody.text = "Taurus";
            interpretationMelody.text = "Likes to be outstanding";
            imageMelody.sprite = images[2];
            melodyID = "M3";
        }

        if (HarmonyManager.harmonyMinigameResult == 1)
        {
            constellationHarmony.text = "Hercules";
            interpretationHarmony.text = "Strong just alone";
            imageHarmony.sprite = images[3];
            harmonyID = "A1";
        }
        else if (HarmonyManager.harmonyMinigameResult == 2)
        {
            constellationHarmony.text = "Canis Major";
            interpretationHarmony.text = "Always happy with a pet";
            imageHarmony.sprite = images[4];
            harmonyID = "A2";
        }
        else if (HarmonyManager.harmonyMinigameResult == 3)
        {
            constellationHarmony.text = "Gemini";
            interpretationHarmony.text = "Searching for someone out there";
            imageHarmony.sprite = images[5];
            harmonyID = "A3";
        }

        if (RythmManager.rythmMinigameResult == 1)
        {
            constellationRythm.text = "Draco";
            interpretationRythm.text = "Fast acting, fast paced life";
            imageRythm.sprite = images[6];
            rythmID = "R1";
        }
        else if (RythmManager.rythmMinigameResult == 2)
        {
            constellationRythm.text = "Hydra";
            interpretationRythm.text = "Empowered and relaxed";
            imageRythm.sprite = images[7];
            rythmID = "R2";
        }


        // For example, results 2, 3 and 1 give "M2" + "A3" + "R1" = "M2A3R1".
        musicToPlay = (melodyID + harmonyID + rythmID);
        Debug.Log("MusicID: " + musicToPlay);

        for (int i = 0; i <= 17; i++)
        {
            if (songs[i].name == musicToPlay)
            {
                // The last matching clip wins; with no match, indexToPlaySong keeps its earlier
                // value and that clip plays instead.
                indexToPlaySong = i;
            }
        }

        //play the song that matches the results
        GetComponent<AudioSource>().clip = songs[indexToPlaySong];
        GetComponent<AudioSource>().Play();
    }

    void TaskOnClick()
    {
        UIStartManager.sceneToLoad = 2; //return sceneToLoad to normal 
        // Loads scene index 1, the same scene the start menu loads.
        Application.LoadLevel(1);
    }

    void ExitGame()
    {
        Application.Quit();


    }
    // Update is called once per frame
    void Update()
    {

    }
}
