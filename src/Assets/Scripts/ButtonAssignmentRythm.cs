/*
 * Handles a kick or snare answer button for the rhythm game. When the linked RythmManager's
 * switchToPlayOn is 1, a button named Kick or Snare sends its noteToPlay to plusScore if it equals
 * correctAnswer and to voidScore otherwise.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonAssignmentRythm : MonoBehaviour
{
    public GameObject rythmManagerGet;
    public int noteToPlay, correctAnswer;

    void Start()
    {
        GetComponent<Button>().onClick.AddListener(() =>
        {
            ExecuteOptions(rythmManagerGet.GetComponent<RythmManager>().switchToPlayOn);
        });
    }

    void Update()
    {

    }

    void ExecuteOptions(int switchPlay)
    {
        if (switchPlay == 1)
        {

            if (gameObject.name == "Kick"
                || gameObject.name == "Snare")
            {
                Debug.Log("AnswerEntered!");
                if (noteToPlay == correctAnswer)
                {
                    rythmManagerGet.GetComponent<RythmManager>().plusScore(noteToPlay);
                }
                else
                     if (noteToPlay != correctAnswer)
                {
                    rythmManagerGet.GetComponent<RythmManager>().voidScore(noteToPlay);
                }
            }
            // This runs for any button while the flag is 1, even one with another name, so each
            // opening of input accepts a single click.
            rythmManagerGet.GetComponent<RythmManager>().switchToPlayOn = 0;
        }
    }
}
