/*
 * Handles a click on one harmony-minigame star. While starStatus is 1, it reads the star number
 * from the object's name. A coroutine then joins constellation, note, star number and chord group
 * into one code string and, after 0.2 seconds, passes it to AnswerSent on the HarmonyManager of
 * harmonyManagerGet.
 */
using UnityEngine;
using System.Collections;

public class HarmonyMinigame : MonoBehaviour {

	public GameObject harmonyManagerGet;
    public int constellationIdentifier,starIdentifierFinal;
    public string starIdentifierDoubleDigit;
    public int thisStarMusicalNote, thisStarChordGroup;
    public string thisStarCodedKey;
    public int starStatus;

	// Use this for initialization
	void Start () 
    {
	   
	}
	
	// Update is called once per frame
	void Update ()
    {
	}

    void OnMouseDown()
    {
        //verify the identifier, if it contains a zero before, delete the zero
        if(starStatus == 1)
        {
        // Characters 9 and 10 of the name hold the star number, so the name needs at least 11
        // characters or Substring throws; "07" gives 7 and "12" gives 12.
        starIdentifierDoubleDigit = this.gameObject.name.Substring(9,2);

        if (starIdentifierDoubleDigit.Substring(0,1).Equals("0")) //se cumple?
        {
            starIdentifierFinal = int.Parse(this.gameObject.name.Substring(10,1));

        } 
        else
        {
            starIdentifierFinal = int.Parse(this.gameObject.name.Substring(9, 2)); //9, 2

        }

        StartCoroutine(harmonyMinigame());
        }
    }

    public IEnumerator harmonyMinigame()
    {
        // Cleared first so further clicks are ignored until starStatus is set back to 1.
        starStatus = 0;

        // One-digit notes get a leading zero so the note always takes two characters; for example
        // constellation 2, note 5, star "07" and chord 3 give "205073".
        if (thisStarMusicalNote.ToString().Length == 1)
        {
            thisStarCodedKey = constellationIdentifier.ToString() + "0" + thisStarMusicalNote + starIdentifierDoubleDigit + thisStarChordGroup;
        }
        else
        {
            thisStarCodedKey = constellationIdentifier.ToString() + thisStarMusicalNote + starIdentifierDoubleDigit + thisStarChordGroup;
        }
            Debug.Log("This Star Code Key is: " + thisStarCodedKey + "  Sending It...");
            yield return new WaitForSeconds(0.2f);
        harmonyManagerGet.GetComponent<HarmonyManager>().AnswerSent(thisStarCodedKey);
    }

}
