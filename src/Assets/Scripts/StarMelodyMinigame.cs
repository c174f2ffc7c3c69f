/*
 * Turns a clicked star into one melody question. It reads the star number from the object's name
 * and plays that star's expected note through the MelodyManager's AudioSource. It then builds
 * three distinct note choices, the right one plus two random ones, in random order. After 1 second
 * it gives the choices and the right note to the buttons' ButtonAssignment components and shows
 * the question UI.
 */
using UnityEngine;
using System.Collections;

public class StarMelodyMinigame : MonoBehaviour {

    public GameObject melodyManager;
    public GameObject melodyUI;
    public GameObject buttonOption1;
    public GameObject buttonOption2;
    public GameObject buttonOption3;

    public GameObject buttonAnswer1;
    public GameObject buttonAnswer2;
    public GameObject buttonAnswer3;

    
    public int starIdentifierFinal;
    public string starIdentifierDoubleDigit;

    int notes1, notes2, notes3;
    /// <summary>
    /// Choice order; index 0, 1, 2 maps to buttons 1, 2, 3.
    /// </summary>
    int[] answerOptionsRandomized;

	// Use this for initialization
	void Start () 
    {
        // Allocated in Start, before any click uses it.
        answerOptionsRandomized = new int [3];
	    
	}
	
	// Update is called once per frame
	void Update () 
    {
	
	}

    void OnMouseDown()
    {
        Debug.Log(this.gameObject.name + " pressed");

        //Identifying Star number
        starIdentifierDoubleDigit = this.gameObject.name.Substring(9, 2);
        Debug.Log("Double Digit: " + starIdentifierDoubleDigit);

        if (starIdentifierDoubleDigit.Substring(0, 1).Equals("0")) //se cumple?
        {
            starIdentifierFinal = int.Parse(this.gameObject.name.Substring(10, 1));

        }
        else
        {
            starIdentifierFinal = int.Parse(this.gameObject.name.Substring(9, 2));

        }
        Debug.Log("This is the Star #: " + starIdentifierFinal);

        // The collider is disabled so this star can't be asked again.
        GetComponent<SphereCollider>().enabled = false;

        StartCoroutine(melodyMinigame());
    }

    IEnumerator melodyMinigame()
    {
        // The star number indexes correctAnswersGeneral, so it must be below the star count set by
        // MelodyManager.setPath.
        melodyManager.GetComponent<AudioSource>().clip  = melodyManager.GetComponent<MelodyManager>().musicalNotes[melodyManager.GetComponent<MelodyManager>().correctAnswersGeneral[starIdentifierFinal]];
        melodyManager.GetComponent<AudioSource>().Play();

        //Randomize Item 1
        notes1 = melodyManager.GetComponent<MelodyManager>().correctAnswersGeneral[starIdentifierFinal];

        //Randomize Item 2
        notes2 = UnityEngine.Random.Range(0, 12);
        // Integer Random.Range excludes its upper bound, so this redraws from 0 to 11 until the
        // note differs from the right one; the third note must differ from both.
        while (notes2 == notes1)
        {
            notes2 = UnityEngine.Random.Range(0, 12);
        }

        //Randomize Item 3
        notes3 = UnityEngine.Random.Range(0, 12);
        while (notes3 == notes2 || notes3 == notes1)
        {
            notes3 = UnityEngine.Random.Range(0, 12);
        }

        // Three distinct positions drawn the same way form a random ordering of 0, 1, 2.
        int selection1 = UnityEngine.Random.Range(0, 3);
        Debug.Log("Pos1: " + selection1);

        int selection2 = UnityEngine.Random.Range(0, 3);
        while (selection2 == selection1)
        {
            selection2 = UnityEngine.Random.Range(0, 3);
        }
        Debug.Log("Pos2: " + selection2);

        int selection3 = UnityEngine.Random.Range(0, 3);
        while (selection3 == selection2 || selection3 == selection1)
        {
            selection3 = UnityEngine.Random.Range(0, 3);
        }
        Debug.Log("Pos3: " + selection3);

        // For example, right note 4, distractors 9 and 0, and positions 2, 0, 1 give choices 9, 0,
        // 4.
        answerOptionsRandomized[selection1] = notes1;
        answerOptionsRandomized[selection2] = notes2;
        answerOptionsRandomized[selection3] = notes3;

        Debug.Log("Selected Notes:" + notes1 + "|" + notes2 + "|" + notes3);
        Debug.Log("Randomized Notes:" + answerOptionsRandomized[0] + "|" + answerOptionsRandomized[1] + "|" + answerOptionsRandomized[2]);

        yield return new WaitForSeconds(1.0f);

        melodyManager.GetComponent<MelodyManager>().switchToPlayOn = 1;

        buttonOption1.GetComponent<ButtonAssignment>().noteToPlay = answerOptionsRandomized[0];
        buttonOption2.GetComponent<ButtonAssignment>().noteToPlay = answerOptionsRandomized[1];
        buttonOption3.GetComponent<ButtonAssignment>().noteToPlay = answerOptionsRandomized[2];

        // Each answer button gets the same note as its option button, plus the star's right note.
        buttonAnswer1.GetComponent<ButtonAssignment>().noteToPlay = answerOptionsRandomized[0];
        buttonAnswer1.GetComponent<ButtonAssignment>().correctAnswer = melodyManager.GetComponent<MelodyManager>().correctAnswersGeneral[starIdentifierFinal];

        buttonAnswer2.GetComponent<ButtonAssignment>().noteToPlay = answerOptionsRandomized[1];
        buttonAnswer2.GetComponent<ButtonAssignment>().correctAnswer = melodyManager.GetComponent<MelodyManager>().correctAnswersGeneral[starIdentifierFinal];

        buttonAnswer3.GetComponent<ButtonAssignment>().noteToPlay = answerOptionsRandomized[2];
        buttonAnswer3.GetComponent<ButtonAssignment>().correctAnswer = melodyManager.GetComponent<MelodyManager>().correctAnswersGeneral[starIdentifierFinal];

        // Shown last, once every button holds its values.
        melodyUI.SetActive(true);
    }

}
