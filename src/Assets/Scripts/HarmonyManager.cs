/*
 * Runs a twelve-round star-clicking minigame in which the player builds four three-note chords,
 * judged by whether each chord's stars share one color. Start only wires the buttons, and the
 * understood button starts the StartHarmonyGame coroutine, which shows nine stars per wave and
 * hides unclicked ones after a shrinking delay. AnswerSent takes a coded string for a chosen star;
 * its coroutine halts the loop, records the note, color and chord, advances round and restarts the
 * loop. After round 12, EndOfMinigame scores the chords and runs either EnableEnding, which
 * reveals a constellation and loads the next scene, or badEndingPlay, which replays the player's
 * chords.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class HarmonyManager : MonoBehaviour
{

    /// <summary>
    /// Shares its index with musicalNotesNames, so the same decoded note number picks both the clip
    /// and the label.
    /// </summary>
    public AudioClip[] musicalNotes;
    public string[] musicalNotesNames;
    static int[] playerSelectedNotes;
    //****************************CONSTELLATIONS***************************
    public GameObject HercPaths;
    public GameObject CanMajPaths;
    public GameObject GeminPaths;
    public GameObject audio1, audio2, audio3;
    public Sprite blueStar, purpleStar, turquoiseStar;
    /// <summary>
    /// For each chord, the textures array gets the star sprite and the notes array gets the note
    /// name, one element per answer, indexed by that chord's status counter from 0 to 2.
    /// </summary>
    public GameObject[] chords1_textures, chords1_notes;
    public GameObject[] chords2_textures, chords2_notes;
    public GameObject[] chords3_textures, chords3_notes;
    public GameObject[] chords4_textures, chords4_notes;
    public GameObject helpPad, badEndingSign, indications;
    public Button understood, playAgain, returnToWelcome;
    /// <summary>
    /// Thirty-six stars in three blocks of twelve: 0-11, 12-23 and 24-35 are the ones revealed for
    /// constellations 1, 2 and 3 in EnableEnding.
    /// </summary>
    public GameObject[] listOfAllClickableStars;
    /// <summary>
    /// Decorative stars used only by EnableEnding: indices 0-1, 2-5 and 6-10 belong to
    /// constellations 1, 2 and 3.
    /// </summary>
    public GameObject[] listOfAllNOClickableStars;
    /// <summary>
    /// clickableStarsIndex is a permutation of 0-35 that is reshuffled in place each round;
    /// candidatesToCreate holds the nine star indexes picked for the current wave.
    /// </summary>
    public int[] clickableStarsIndex, candidatesToCreate;
    /// <summary>
    /// Each chord's note numbers, kept for badEndingPlay to replay; they are static, so they
    /// persist across instances until Start reallocates them.
    /// </summary>
    static int[] notes1PlayerAnswers, notes2PlayerAnswers, notes3PlayerAnswers, notes4PlayerAnswers;
    /// <summary>
    /// Each entry holds the first five characters of an accepted coded key, starting with the color
    /// digit and then the note digits.
    /// </summary>
    public string[] chord1PlayerAnswers, chord2PlayerAnswers, chord3PlayerAnswers, chord4PlayerAnswers;
    /// <summary>
    /// chordNStatus counts the answers given for chord N and indexes its next slot. minigameLooping
    /// is 1 while the star loop may keep cycling. round runs from 1 to 12, and reaching 13 ends the
    /// game.
    /// </summary>
    public int chord1Status, chord2Status, chord3Status, chord4Status, minigameLooping, round;
    public float timeToLetStarsAppear;
    /// <summary>
    /// One entry per chord: 1 when its three answers share a color, otherwise 0.
    /// </summary>
    public int[] chordScores;
    public int harmonyScore, harmonyPass, constellationChosen;
    public bool enableEnding, startGame = true;
    /// <summary>
    /// Outcome shared across scenes: 0 after a bad ending, otherwise the constellation number
    /// passed to EnableEnding.
    /// </summary>
    public static int harmonyMinigameResult;
    /// <summary>
    /// Handle to the running StartHarmonyGame, so AnswerDecoded can stop it before starting a fresh
    /// one.
    /// </summary>
    Coroutine harmonyLoop;

    

    /// <summary>
    /// Only prepares state and buttons; the game itself waits until the understood button is
    /// pressed.
    /// </summary>
    void Start()
    {
        // Index i is the semitone above C, so a decoded note 7 shows as G and 10 shows as A#.
        musicalNotesNames = new string[12];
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

        // Three answers per chord; four chords of three match the twelve rounds.
        chord1PlayerAnswers = new string[3];
        chord2PlayerAnswers = new string[3];
        chord3PlayerAnswers = new string[3];
        chord4PlayerAnswers = new string[3];

        notes1PlayerAnswers = new int[3];
        notes2PlayerAnswers = new int[3];
        notes3PlayerAnswers = new int[3];
        notes4PlayerAnswers = new int[3];

        candidatesToCreate = new int[9];

        // Starts as the identity order 0-35, and each round shuffles whatever order the previous
        // round left.
        clickableStarsIndex = new int[36];
        for (int i = 0; i <= 35; i++) clickableStarsIndex[i] = i;
        chordScores = new int[4];
        chord1Status = 0;
        chord2Status = 0;
        chord3Status = 0;
        chord4Status = 0;
        helpPad.SetActive(true);
        understood.onClick.AddListener(initializeGame);
        playAgain.onClick.AddListener(restartScene);
        returnToWelcome.onClick.AddListener(backToWelcomeScreen);
        // These must be set before initializeGame, because StartHarmonyGame loops only while
        // minigameLooping is 1 and picks its layout from round.
        minigameLooping = 1;
        round = 1;
    }

    void Update()
    {
        
    }

    /// <summary>
    /// Hides the help pad and keeps the coroutine handle that AnswerDecoded later stops.
    /// </summary>
    void initializeGame()
    {
        helpPad.SetActive(false);
        harmonyLoop = StartCoroutine(StartHarmonyGame());
    }

    void restartScene()
    {
        // Records scene 3 in UIStartManager.sceneToLoad and then loads level 1;
        // backToWelcomeScreen does the same with scene 0.
        UIStartManager.sceneToLoad = 3;
        Application.LoadLevel(1);
    }

    void backToWelcomeScreen()
    {
        UIStartManager.sceneToLoad = 0;
        Application.LoadLevel(1);
    }

    /// <summary>
    /// Repeats star waves for the current round until minigameLooping drops to 0. A round keeps
    /// cycling waves until an answer arrives, and AnswerDecoded then replaces this coroutine with a
    /// fresh one.
    /// </summary>
    public IEnumerator StartHarmonyGame()
    {
        Debug.Log("RONDA: " + round + " START");
        while (minigameLooping == 1)
        {
            if (round == 1)
            {
                // Round 1 always shows the same nine stars, three from each block of twelve, for
                // four seconds.
                timeToLetStarsAppear = 4f;

                listOfAllClickableStars[0].SetActive(true);
                listOfAllClickableStars[1].SetActive(true);
                listOfAllClickableStars[2].SetActive(true);
                listOfAllClickableStars[12].SetActive(true);
                listOfAllClickableStars[13].SetActive(true);
                listOfAllClickableStars[14].SetActive(true);
                listOfAllClickableStars[24].SetActive(true);
                listOfAllClickableStars[25].SetActive(true);
                listOfAllClickableStars[26].SetActive(true);


                yield return new WaitForSeconds(timeToLetStarsAppear);

                // A star still at starStatus 1 counts as unclicked and is hidden; a star whose
                // status has changed stays visible.
                if (listOfAllClickableStars[0].GetComponent<HarmonyMinigame>().starStatus == 1)
                    listOfAllClickableStars[0].SetActive(false);
                if (listOfAllClickableStars[1].GetComponent<HarmonyMinigame>().starStatus == 1)
                    listOfAllClickableStars[1].SetActive(false);
                if (listOfAllClickableStars[2].GetComponent<HarmonyMinigame>().starStatus == 1)
                    listOfAllClickableStars[2].SetActive(false);
                if (listOfAllClickableStars[12].GetComponent<HarmonyMinigame>().starStatus == 1)
                    listOfAllClickableStars[12].SetActive(false);
                if (listOfAllClickableStars[13].GetComponent<HarmonyMinigame>().starStatus == 1)
                    listOfAllClickableStars[13].SetActive(false);
                if (listOfAllClickableStars[14].GetComponent<HarmonyMinigame>().starStatus == 1)
                    listOfAllClickableStars[14].SetActive(false);
                if (listOfAllClickableStars[24].GetComponent<HarmonyMinigame>().starStatus == 1)
                    listOfAllClickableStars[24].SetActive(false);
                if (listOfAllClickableStars[25].GetComponent<HarmonyMinigame>().starStatus == 1)
                    listOfAllClickableStars[25].SetActive(false);
                if (listOfAllClickableStars[26].GetComponent<HarmonyMinigame>().starStatus == 1)
                    listOfAllClickableStars[26].SetActive(false);
            }
            else
            {

                // In-place swap shuffle of the 36 indexes, with r drawn from 0 up to i-1 because
                // Random.Range with ints excludes its upper bound.
                for (int i = clickableStarsIndex.Length - 1; i > 0; i--) //Shuffle the 36 star prefab times
                {
                    int r = UnityEngine.Random.Range(0, i);
                    int tmp = clickableStarsIndex[i];
                    clickableStarsIndex[i] = clickableStarsIndex[r];
                    clickableStarsIndex[r] = tmp;
                }
                // itr walks the shuffled order and persists across picks, so each pick starts
                // after the previous one and wraps from 35 back to 0.
                int itr = 0;
                for (int j = 0; j <= 8; j++) //Pick the first 9 STARS availabe to enable
                {
                    int ready = 0;
                    // Skips stars with starStatus 0, which AnswerDecoded assigns to every star of
                    // a completed chord, so finished chords offer no more stars.
                    do
                    {
                        if (listOfAllClickableStars[clickableStarsIndex[itr]].GetComponent<HarmonyMinigame>().starStatus == 0)
                        {
                            if (itr == 35) itr = 0;
                            else itr++;
                        }
                        else ready = 1;
                    } while (ready == 0);
                    candidatesToCreate[j] = clickableStarsIndex[itr];
                    if (itr == 35) itr = 0;
                    else itr++;
                }
                for (int i = 0; i <= 8; i++)//Enable those 9 STARS prefabs
                {
                    listOfAllClickableStars[candidatesToCreate[i]].SetActive(true);
                }

                //---------VELOCIDAD--------------------

                if (round == 2) timeToLetStarsAppear = 3.7f;
                else if (round == 3) timeToLetStarsAppear = 3.4f;
                else if (round == 4) timeToLetStarsAppear = 3.1f;
                else if (round == 5) timeToLetStarsAppear = 2.8f;
                else if (round == 6) timeToLetStarsAppear = 2.5f;
                else if (round == 7) timeToLetStarsAppear = 2.2f;
                else if (round == 8) timeToLetStarsAppear = 1.8f;
                else if (round == 9) timeToLetStarsAppear = 1.5f;
                else if (round == 10) timeToLetStarsAppear = 1.2f;
                else if (round == 11) timeToLetStarsAppear = 0.8f;
                else if (round == 12) timeToLetStarsAppear = 0.5f;

                // The display time shrinks from 3.7 s in round 2 to 0.5 s in round 12; a round
                // outside 2-12 keeps the previous value.
                yield return new WaitForSeconds(timeToLetStarsAppear);
                // Uses the same unclicked test as round 1: only stars still at status 1 are
                // hidden.
                for (int i = 0; i <= 8; i++) //Disable those 9 STARS prefabs if the user hasn't clicked them
                {
                    if (listOfAllClickableStars[candidatesToCreate[i]].GetComponent<HarmonyMinigame>().starStatus == 1)
                        listOfAllClickableStars[candidatesToCreate[i]].SetActive(false);
                }
            }
            // The pause after each wave equals the display time, so in round 5 stars show for 2.8
            // s and are followed by a 2.8 s gap before the next wave.
            yield return new WaitForSeconds(timeToLetStarsAppear);
        }
    }

    public void AnswerSent(string codedKeyRaw)
    {
        // Runs the decoding as its own coroutine, so the caller returns immediately.
        StartCoroutine(AnswerDecoded(codedKeyRaw));
    }

    public IEnumerator AnswerDecoded(string codedKey)
    {
        // Makes the star loop exit at its next condition check while this answer is processed.
        minigameLooping = 0;
        // Character 5 selects the chord from 1 to 4; the four blocks below differ only in that
        // chord's arrays and counter.
        if (int.Parse(codedKey.Substring(5, 1)) == 1)
        {
            // Character 0 of the stored part is the color digit, and characters 1-2 are the note
            // number.
            chord1PlayerAnswers[chord1Status] = codedKey.Substring(0, 5);
            // A '0' in character 1 means a one-digit note in character 2; otherwise characters 1-2
            // form the number. For example, "07" yields 7, shown as G, while "10" yields 10, shown
            // as A#.
            if (chord1PlayerAnswers[chord1Status].Substring(1, 1).Equals("0"))
            {
                chords1_notes[chord1Status].GetComponent<Text>().text =
                    musicalNotesNames[int.Parse(chord1PlayerAnswers[chord1Status].Substring(2, 1))];
                notes1PlayerAnswers[chord1Status] = int.Parse(chord1PlayerAnswers[chord1Status].Substring(2, 1));

                // The note plays through this object's own AudioSource rather than the audio1-3
                // objects.
                GetComponent<AudioSource>().clip = musicalNotes[int.Parse(chord1PlayerAnswers[chord1Status].Substring(2, 1))];
                GetComponent<AudioSource>().Play();
            }
            else
            {
                chords1_notes[chord1Status].GetComponent<Text>().text =
                    musicalNotesNames[int.Parse(chord1PlayerAnswers[chord1Status].Substring(1, 2))];
                notes1PlayerAnswers[chord1Status] = int.Parse(chord1PlayerAnswers[chord1Status].Substring(1, 2));

                GetComponent<AudioSource>().clip = musicalNotes[int.Parse(chord1PlayerAnswers[chord1Status].Substring(1, 2))];
                GetComponent<AudioSource>().Play();
            }

            // Color digit 1, 2 or 3 picks the turquoise, purple or blue sprite; any other digit
            // leaves the slot's sprite unchanged.
            if (chord1PlayerAnswers[chord1Status].Substring(0, 1).Equals("1"))
            {
                chords1_textures[chord1Status].GetComponent<Image>().sprite = turquoiseStar;
            }
            else if (chord1PlayerAnswers[chord1Status].Substring(0, 1).Equals("2"))
            {
                chords1_textures[chord1Status].GetComponent<Image>().sprite = purpleStar;
            }
            else if (chord1PlayerAnswers[chord1Status].Substring(0, 1).Equals("3"))
            {
                chords1_textures[chord1Status].GetComponent<Image>().sprite = blueStar;
            }
            // After the third answer, every star in chord group 1 gets starStatus 0, which removes
            // it from later selection and from unclicked-star hiding.
            chord1Status++;
            if (chord1Status == 3)
            {
                for (int i = 0; i <= 35; i++)
                {
                    if (listOfAllClickableStars[i].GetComponent<HarmonyMinigame>().thisStarChordGroup == 1)
                        listOfAllClickableStars[i].GetComponent<HarmonyMinigame>().starStatus = 0;
                }
            }
        }

        //---------------------------------

        if (int.Parse(codedKey.Substring(5, 1)) == 2)
        {
            chord2PlayerAnswers[chord2Status] = codedKey.Substring(0, 5);
            // Decoded as for chord 1, and also saved into notes2PlayerAnswers for the bad-ending
            // replay.
            if (chord2PlayerAnswers[chord2Status].Substring(1, 1).Equals("0"))
            {
                chords2_notes[chord2Status].GetComponent<Text>().text =
                    musicalNotesNames[int.Parse(chord2PlayerAnswers[chord2Status].Substring(2, 1))];
                notes2PlayerAnswers[chord2Status] = int.Parse(chord2PlayerAnswers[chord2Status].Substring(2, 1));

                GetComponent<AudioSource>().clip = musicalNotes[int.Parse(chord2PlayerAnswers[chord2Status].Substring(2, 1))];
                GetComponent<AudioSource>().Play();
            }
            else
            {
                chords2_notes[chord2Status].GetComponent<Text>().text =
                    musicalNotesNames[int.Parse(chord2PlayerAnswers[chord2Status].Substring(1, 2))];
                notes2PlayerAnswers[chord2Status] = int.Parse(chord2PlayerAnswers[chord2Status].Substring(1, 2));

                GetComponent<AudioSource>().clip = musicalNotes[int.Parse(chord2PlayerAnswers[chord2Status].Substring(1, 2))];
                GetComponent<AudioSource>().Play();
            }


            if (chord2PlayerAnswers[chord2Status].Substring(0, 1).Equals("1"))
            {
                chords2_textures[chord2Status].GetComponent<Image>().sprite = turquoiseStar;
            }
            else if (chord2PlayerAnswers[chord2Status].Substring(0, 1).Equals("2"))
            {
                chords2_textures[chord2Status].GetComponent<Image>().sprite = purpleStar;
            }
            else if (chord2PlayerAnswers[chord2Status].Substring(0, 1).Equals("3"))
            {
                chords2_textures[chord2Status].GetComponent<Image>().sprite = blueStar;
            }
            chord2Status++;
            // Completing chord 2 retires group 2's stars the same way.
            if (chord2Status == 3)
            {
                for (int i = 0; i <= 35; i++)
                {
                    if (listOfAllClickableStars[i].GetComponent<HarmonyMinigame>().thisStarChordGroup == 2)
                        listOfAllClickableStars[i].GetComponent<HarmonyMinigame>().starStatus = 0;
                }
            }
        }

        //---------------------------------

        if (int.Parse(codedKey.Substring(5, 1)) == 3)
        {
            chord3PlayerAnswers[chord3Status] = codedKey.Substring(0, 5);
            if (chord3PlayerAnswers[chord3Status].Substring(1, 1).Equals("0"))
            {
                chords3_notes[chord3Status].GetComponent<Text>().text =
                    musicalNotesNames[int.Parse(chord3PlayerAnswers[chord3Status].Substring(2, 1))];
                notes3PlayerAnswers[chord3Status] = int.Parse(chord3PlayerAnswers[chord3Status].Substring(2, 1));

                GetComponent<AudioSource>().clip = musicalNotes[int.Parse(chord3PlayerAnswers[chord3Status].Substring(2, 1))];
                GetComponent<AudioSource>().Play();
            }
            else
            {
                chords3_notes[chord3Status].GetComponent<Text>().text =
                    musicalNotesNames[int.Parse(chord3PlayerAnswers[chord3Status].Substring(1, 2))];
                notes3PlayerAnswers[chord3Status] = int.Parse(chord3PlayerAnswers[chord3Status].Substring(1, 2));

                GetComponent<AudioSource>().clip = musicalNotes[int.Parse(chord3PlayerAnswers[chord3Status].Substring(1, 2))];
                GetComponent<AudioSource>().Play();
            }


            if (chord3PlayerAnswers[chord3Status].Substring(0, 1).Equals("1"))
            {
                chords3_textures[chord3Status].GetComponent<Image>().sprite = turquoiseStar;
            }
            else if (chord3PlayerAnswers[chord3Status].Substring(0, 1).Equals("2"))
            {
                chords3_textures[chord3Status].GetComponent<Image>().sprite = purpleStar;
            }
            else if (chord3PlayerAnswers[chord3Status].Substring(0, 1).Equals("3"))
            {
                chords3_textures[chord3Status].GetComponent<Image>().sprite = blueStar;
            }
            chord3Status++;
            // The third answer to chord 3 retires group 3's stars.
            if (chord3Status == 3)
            {
                for (int i = 0; i <= 35; i++)
                {
                    if (listOfAllClickableStars[i].GetComponent<HarmonyMinigame>().thisStarChordGroup == 3)
                        listOfAllClickableStars[i].GetComponent<HarmonyMinigame>().starStatus = 0;
                }
            }
        }


        //---------------------------------
        if (int.Parse(codedKey.Substring(5, 1)) == 4)
        {
            chord4PlayerAnswers[chord4Status] = codedKey.Substring(0, 5);
            if (chord4PlayerAnswers[chord4Status].Substring(1, 1).Equals("0"))
            {
                chords4_notes[chord4Status].GetComponent<Text>().text =
                    musicalNotesNames[int.Parse(chord4PlayerAnswers[chord4Status].Substring(2, 1))];
                notes4PlayerAnswers[chord4Status] = int.Parse(chord4PlayerAnswers[chord4Status].Substring(2, 1));

                GetComponent<AudioSource>().clip = musicalNotes[int.Parse(chord4PlayerAnswers[chord4Status].Substring(2, 1))];
                GetComponent<AudioSource>().Play();
            }
            else
            {
                chords4_notes[chord4Status].GetComponent<Text>().text =
                    musicalNotesNames[int.Parse(chord4PlayerAnswers[chord4Status].Substring(1, 2))];
                notes4PlayerAnswers[chord4Status] = int.Parse(chord4PlayerAnswers[chord4Status].Substring(1, 2));

                GetComponent<AudioSource>().clip = musicalNotes[int.Parse(chord4PlayerAnswers[chord4Status].Substring(1, 2))];
                GetComponent<AudioSource>().Play();
            }


            if (chord4PlayerAnswers[chord4Status].Substring(0, 1).Equals("1"))
            {
                chords4_textures[chord4Status].GetComponent<Image>().sprite = turquoiseStar;
            }
            else if (chord4PlayerAnswers[chord4Status].Substring(0, 1).Equals("2"))
            {
                chords4_textures[chord4Status].GetComponent<Image>().sprite = purpleStar;
            }
            else if (chord4PlayerAnswers[chord4Status].Substring(0, 1).Equals("3"))
            {
                chords4_textures[chord4Status].GetComponent<Image>().sprite = blueStar;
            }
            chord4Status++;
            // The third answer to chord 4 retires group 4's stars.
            if (chord4Status == 3)
            {
                for (int i = 0; i <= 35; i++)
                {
                    if (listOfAllClickableStars[i].GetComponent<HarmonyMinigame>().thisStarChordGroup == 4)
                        listOfAllClickableStars[i].GetComponent<HarmonyMinigame>().starStatus = 0;
                }
            }
        }

        // A short pause before the round advances; the old star loop is already winding down
        // because minigameLooping is 0.
        yield return new WaitForSeconds(.1f);
        round++;
        minigameLooping = 1;
        // round reaches 13 after the twelfth answer, which ends play instead of restarting the
        // loop.
        if (round == 13)
        {
            minigameLooping = 0;
            StartCoroutine(EndOfMinigame());
        }
        else
        {
            // The old loop is stopped explicitly before a new one starts, so a single
            // StartHarmonyGame runs and it picks up the new round's timing.
            StopCoroutine(harmonyLoop);
            harmonyLoop = StartCoroutine(StartHarmonyGame());
        }
    }

    public IEnumerator EndOfMinigame()
    {
        // A chord scores 1 only when all three of its stored answers share the same first
        // character, the color digit.
        if (chord1PlayerAnswers[0].Substring(0, 1).Equals(chord1PlayerAnswers[1].Substring(0, 1))
            && chord1PlayerAnswers[1].Substring(0, 1).Equals(chord1PlayerAnswers[2].Substring(0, 1)))
        {
            chordScores[0] = 1;
            // Each uniform chord overwrites constellationChosen, so the highest-numbered one wins:
            // if chords 1 and 3 are uniform in colors 2 and 1, constellation 1 is chosen.
            constellationChosen = int.Parse(chord1PlayerAnswers[1].Substring(0, 1));
        }
        else chordScores[0] = 0;
        if (chord2PlayerAnswers[0].Substring(0, 1).Equals(chord2PlayerAnswers[1].Substring(0, 1))
            && chord2PlayerAnswers[1].Substring(0, 1).Equals(chord2PlayerAnswers[2].Substring(0, 1)))
        {
            chordScores[1] = 1;
            constellationChosen = int.Parse(chord2PlayerAnswers[1].Substring(0, 1));
        }
        else chordScores[1] = 0;
        if (chord3PlayerAnswers[0].Substring(0, 1).Equals(chord3PlayerAnswers[1].Substring(0, 1))
            && chord3PlayerAnswers[1].Substring(0, 1).Equals(chord3PlayerAnswers[2].Substring(0, 1)))
        {
            chordScores[2] = 1;
            constellationChosen = int.Parse(chord3PlayerAnswers[1].Substring(0, 1));
        }
        else chordScores[2] = 0;
        if (chord4PlayerAnswers[0].Substring(0, 1).Equals(chord4PlayerAnswers[1].Substring(0, 1))
            && chord4PlayerAnswers[1].Substring(0, 1).Equals(chord4PlayerAnswers[2].Substring(0, 1)))
        {
            chordScores[3] = 1;
            constellationChosen = int.Parse(chord4PlayerAnswers[1].Substring(0, 1));
        }
        else chordScores[3] = 0;

        // Three of four uniform chords are needed; for example, chords 1-3 all in color 1 with
        // chord 4 mixed gives 3 and the Hercules ending.
        harmonyScore = chordScores[0] + chordScores[1] + chordScores[2] + chordScores[3];

        if (harmonyScore >= 3) StartCoroutine(EnableEnding(constellationChosen));
        else
        {   //aqui mando el swich de que NO esta terminado y cargo el ending de nope
            // Set to 0 before the one-second pause that precedes the bad-ending playback.
            harmonyMinigameResult = 0;
            yield return new WaitForSeconds(1f);
            Debug.Log("BAD ENDING!");
            StartCoroutine(badEndingPlay());
        }
    }

    public IEnumerator EnableEnding(int constellationID)
    {
        // Publishes the id first, then names the constellation and, after one second, shows its
        // path object and only its block of clickable and decorative stars.
        harmonyMinigameResult = constellationID;
        if (constellationID == 1)
        {
            indications.SetActive(true);
            indications.GetComponent<Text>().text = "Constellation: Hercules";
            yield return new WaitForSeconds(1f);
            HercPaths.SetActive(true);
            // Hercules uses clickable stars 0-11 and decorative stars 0-1; the other two cases use
            // 12-23 with 2-5 and 24-35 with 6-10.
            for (int i = 0; i <= 11; i++)
            {
                listOfAllClickableStars[i].SetActive(true);
            }
            for (int i = 12; i <= 35; i++)
            {
                listOfAllClickableStars[i].SetActive(false);
            }
            for (int i = 0; i <= 1; i++)
            {
                listOfAllNOClickableStars[i].SetActive(true);
            }
            for (int i = 2; i <= 10; i++)
            {
                listOfAllNOClickableStars[i].SetActive(false);
            }
            Debug.Log("Encontro el final! Hercules!");
        }
        else if (constellationID == 2)
        {
            indications.SetActive(true); 
            indications.GetComponent<Text>().text = "Constellation: Canis Major";
            yield return new WaitForSeconds(1f);
            CanMajPaths.SetActive(true);
            for (int i = 0; i <= 11; i++)
            {
                listOfAllClickableStars[i].SetActive(false);
            }
            for (int i = 12; i <= 23; i++)
            {
                listOfAllClickableStars[i].SetActive(true);
            }
            for (int i = 24; i <= 35; i++)
            {
                listOfAllClickableStars[i].SetActive(false);
            }
            for (int i = 0; i <= 1; i++)
            {
                listOfAllNOClickableStars[i].SetActive(false);
            }
            for (int i = 2; i <= 5; i++)
            {
                listOfAllNOClickableStars[i].SetActive(true);
            }
            for (int i = 6; i <= 10; i++)
            {
                listOfAllNOClickableStars[i].SetActive(false);
            }
            Debug.Log("Encontro el final! Canis Major!");
        }
        else if (constellationID == 3)
        {
            indications.SetActive(true);
            indications.GetComponent<Text>().text = "Constellation: Gemini";
            yield return new WaitForSeconds(1f);
            GeminPaths.SetActive(true);
            for (int i = 0; i <= 23; i++)
            {
                listOfAllClickableStars[i].SetActive(false);
            }
            for (int i = 24; i <= 35; i++)
            {
                listOfAllClickableStars[i].SetActive(true);
            }
            for (int i = 0; i <= 5; i++)
            {
                listOfAllNOClickableStars[i].SetActive(false);
            }
            for (int i = 6; i <= 10; i++)
            {
                listOfAllNOClickableStars[i].SetActive(true);
            }
            Debug.Log("Encontro el final! Gemini!");
        }
        // Runs for every id: six more seconds of messages, then scene 4 is requested through
        // UIStartManager and level 1 is loaded.
        yield return new WaitForSeconds(3f);
        indications.GetComponent<Text>().text = "Let's go to the next level!!";
        yield return new WaitForSeconds(3f);
        UIStartManager.sceneToLoad = 4;
        Application.LoadLevel(1);
    }

    /// <summary>
    /// Plays each chord's three notes together, from chord 1 to chord 4 in order, starting the next
    /// chord only after audio1 has stopped.
    /// </summary>
    public IEnumerator badEndingPlay()
    {
        Debug.Log("NO ES UNA ARMONIA INTERESANTE :V");
        badEndingSign.SetActive(true);
        // Waits one frame after showing the sign before the first chord starts.
        yield return null;
        for (int i = 0; i <= 3; i++)
        {
            if (i == 0)
            {
                // The note numbers stored by AnswerDecoded are used directly as musicalNotes
                // indexes.
                audio1.GetComponent<AudioSource>().clip = musicalNotes[notes1PlayerAnswers[0]];
                audio2.GetComponent<AudioSource>().clip = musicalNotes[notes1PlayerAnswers[1]];
                audio3.GetComponent<AudioSource>().clip = musicalNotes[notes1PlayerAnswers[2]];
            }
            else if (i == 1)
            {
                audio1.GetComponent<AudioSource>().clip = musicalNotes[notes2PlayerAnswers[0]];
                audio2.GetComponent<AudioSource>().clip = musicalNotes[notes2PlayerAnswers[1]];
                audio3.GetComponent<AudioSource>().clip = musicalNotes[notes2PlayerAnswers[2]];
            }
            else if (i == 2)
            {
                audio1.GetComponent<AudioSource>().clip = musicalNotes[notes3PlayerAnswers[0]];
                audio2.GetComponent<AudioSource>().clip = musicalNotes[notes3PlayerAnswers[1]];
                audio3.GetComponent<AudioSource>().clip = musicalNotes[notes3PlayerAnswers[2]];
            }
            else if (i == 3)
            {
                audio1.GetComponent<AudioSource>().clip = musicalNotes[notes4PlayerAnswers[0]];
                audio2.GetComponent<AudioSource>().clip = musicalNotes[notes4PlayerAnswers[1]];
                audio3.GetComponent<AudioSource>().clip = musicalNotes[notes4PlayerAnswers[2]];
            }
            audio1.GetComponent<AudioSource>().Play();
            audio2.GetComponent<AudioSource>().Play();
            audio3.GetComponent<AudioSource>().Play();
            // Only audio1 is polled, so the switch to the next chord follows the length of
            // audio1's clip.
            while (audio1.GetComponent<AudioSource>().isPlaying)
            {
                yield return null;
            }
        }
    }

}
