/*
 * Copies UIStartManager.playerName into this object's Text every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerNameDerivator : MonoBehaviour
{
    void Start()
    {

    }

    void Update()
    {
        GetComponent<Text>().text = UIStartManager.playerName;
    }
}
