using UnityEngine;
using UnityEngine.UI;

public class UIStartManager : MonoBehaviour
{
    /// <summary>
    /// Static, so the name outlives this scene and the results screen reads it.
    /// </summary>
    public static string playerName;
    public static int sceneToLoad;
    public Button startButton; //this is the electric storm button
    public Button exitButton;
    public Button letsGo; //this is the button within the panel
    public GameObject startPanel;
    public InputField playerEnteredName;
    
    // Use this for initialization
    void Start()
    {
        sceneToLoad = 2;
        startButton.onClick.AddListener(TaskOnClick);
        exitButton.onClick.AddListener(ExitGame);
        letsGo.onClick.AddListener(initializeGame);
    }

    void TaskOnClick()
    {
        startButton.gameObject.SetActive(false);
        exitButton.gameObject.SetActive(false);
        startPanel.SetActive(true);
    }

    void ExitGame()
    {
        Application.Quit();


    }

    void initializeGame()
    {
        // An empty field stores an empty name.
        playerName = playerEnteredName.text;
        Debug.Log("Nombre del Player: " + playerName);
        // Assigned again right before the load because the static value carries into the next
        // scene.
        sceneToLoad = 2;
        Application.LoadLevel(1);

    }
    // Update is called once per frame
    void Update()
    {

    }
}
