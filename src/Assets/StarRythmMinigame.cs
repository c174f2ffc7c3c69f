/*
 * Runs one star's rhythm round. Clicking the star reads its number from the GameObject name and
 * looks up the expected answer in the RythmManager. A coroutine then plays a cue, waits a random
 * delay and plays the kick or snare note. It sets the manager's switchToPlayOn flag, gives the
 * expected answer to both answer buttons and shows the answer UI for 2.5 seconds. The star's
 * SphereCollider is off from the click until the note is due, so the star cannot be clicked again
 * while waiting.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class StarRythmMinigame : MonoBehaviour
{
    public GameObject rythmManagerGet;
    public GameObject melodyUI, buttonAnswer1, buttonAnswer2;
    public Material materialKick, materialSnare;
    public AudioClip starSound;
    public int thisStarCorrectAnswer;
    public int starIdentifierFinal;
    public string starIdentifierDoubleDigit;
    private float timeToPlayNote;
    public int didYouPlayNote;

    void Start()
    {
        didYouPlayNote = 0;
    }
    void Update()
    {

    }
    void OnMouseDown()
    {

        Debug.Log(this.gameObject.name + " pressed");
        // Characters 9 and 10 of the object name hold the star number, so the name must be at
        // least 11 characters long; "07" there yields star 7 through the branch below, while "12"
        // yields 12.
        starIdentifierDoubleDigit = this.gameObject.name.Substring(9, 2);
        Debug.Log("Double Digit: " + starIdentifierDoubleDigit);
        if (starIdentifierDoubleDigit.Substring(0, 1).Equals("0"))
        {
            starIdentifierFinal = int.Parse(this.gameObject.name.Substring(10, 1));

        }
        else
        {
            starIdentifierFinal = int.Parse(this.gameObject.name.Substring(9, 2));
        }
        Debug.Log("This is the Star #: " + starIdentifierFinal);
        // The star number indexes correctAnswersGeneral directly; as the coroutine's branches
        // show, 1 means kick and 2 means snare.
        thisStarCorrectAnswer = rythmManagerGet.GetComponent<RythmManager>().correctAnswersGeneral[starIdentifierFinal];
        GetComponent<SphereCollider>().enabled = false;
        StartCoroutine(rythmMinigame());
    }

    IEnumerator rythmMinigame()
    {
        yield return new WaitForSeconds(2);
        Debug.Log("GOO!!");
        GetComponent<AudioSource>().clip = starSound;
        GetComponent<AudioSource>().Play();
        // After the fixed 2-second lead-in, the note comes after a further random wait of 0 to 6
        // seconds.
        timeToPlayNote = Random.Range(0.0f, 6.0f);
        Debug.Log("Time to Play the note:" + timeToPlayNote);
        yield return new WaitForSeconds(timeToPlayNote);
        GetComponent<SphereCollider>().enabled = true;

        //check which sound you must play
        if (thisStarCorrectAnswer == 1)
        {
            GetComponent<Renderer>().material = materialKick;
            rythmManagerGet.GetComponent<AudioSource>().clip = rythmManagerGet.GetComponent<RythmManager>().musicalNotes[1];
            rythmManagerGet.GetComponent<AudioSource>().Play();
        }
        else if (thisStarCorrectAnswer == 2)
        {
            GetComponent<Renderer>().material = materialSnare;
            rythmManagerGet.GetComponent<AudioSource>().clip = rythmManagerGet.GetComponent<RythmManager>().musicalNotes[2];
            rythmManagerGet.GetComponent<AudioSource>().Play();
        }
        // Any answer other than 1 or 2 skips both branches, so neither the material nor the note
        // changes, but the round still opens.
        rythmManagerGet.GetComponent<RythmManager>().switchToPlayOn = 1;

        buttonAnswer1.GetComponent<ButtonAssignmentRythm>().correctAnswer = thisStarCorrectAnswer;
        buttonAnswer2.GetComponent<ButtonAssignmentRythm>().correctAnswer = thisStarCorrectAnswer;

        melodyUI.SetActive(true);
        yield return new WaitForSeconds(2.5f);
        melodyUI.SetActive(false);
        Debug.Log("Playtime's Over");
        //if the player did not press the answer button in time, the attempt is scored as missed
        if(rythmManagerGet.GetComponent<RythmManager>().switchToPlayOn == 1)
        {
            rythmManagerGet.GetComponent<RythmManager>().voidScore(0); 
        }

    }
}
