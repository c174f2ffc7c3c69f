/*
 * Turns a UI button into either a note-preview button or a piano-tile answer, choosing its role
 * from the GameObject's exact name. It acts only while the linked MelodyManager's switchToPlayOn
 * is 1. Listening buttons play a clip through the manager's AudioSource, and tiles report to the
 * manager's scoring methods.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonAssignment : MonoBehaviour
{
    public GameObject melodyManagerGet;
    public int noteToPlay, correctAnswer;

    void Start()
    {
        // The flag is read at click time rather than in Start, so the manager can open and close
        // input between clicks.
        GetComponent<Button>().onClick.AddListener(() =>
        {
            ExecuteOptions(melodyManagerGet.GetComponent<MelodyManager>().switchToPlayOn);
        });
    }

    void Update()
    {

    }

    void ExecuteOptions(int switchPlay)
    {
        if (switchPlay == 1)
        {
            // A button whose scene name matches neither list falls through both branches and does
            // nothing.
            if (gameObject.name == "ListenAudio1"
                || gameObject.name == "ListenAudio2"
                || gameObject.name == "ListenAudio3"
                || gameObject.name == "RepeatAudio")
            {
                // noteToPlay indexes the manager's musicalNotes array directly.
                melodyManagerGet.GetComponent<AudioSource>().clip = melodyManagerGet.GetComponent<MelodyManager>().musicalNotes[noteToPlay];
                melodyManagerGet.GetComponent<AudioSource>().Play();
            }
            else
            {
                if (gameObject.name == "PianoTile1"
                    || gameObject.name == "PianoTile2"
                    || gameObject.name == "PianoTile3")
                {
                    Debug.Log("PianoTileEntered!");
                    // Both score calls receive the pressed note, not correctAnswer.
                    if (noteToPlay == correctAnswer)
                    {
                        melodyManagerGet.GetComponent<MelodyManager>().plusScore(noteToPlay);
                    }
                    else
                     if (noteToPlay != correctAnswer)
                    {
                        melodyManagerGet.GetComponent<MelodyManager>().voidScore(noteToPlay);
                    }
                }
            }
        }
    }
}
