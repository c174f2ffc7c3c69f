/*
 * On start, loads the scene index stored in UIStartManager.sceneToLoad.
 */
using UnityEngine;
using UnityEngine.SceneManagement; 

public class LoadLevelGeneral : MonoBehaviour
{
void Start ()
    {
        Application.LoadLevel(UIStartManager.sceneToLoad);
    }
    
    void Update ()
    {
        
    
    }
}
