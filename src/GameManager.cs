/*
 * Scene navigation helper, lazily created as a plain-class singleton in a static field, so the
 * current and previous scene names and currentGameID survive scene loads. Screens call
 * SetCurrentScreen when they start and SetPreviousScreenToCurrentScene before leaving. GotoScene
 * records the target name before loading it, so ReloadCurrentScene reloads that scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameManager
{
    static GameManager instance;
    [SerializeField]
    string CurrentSceneName = "";
    [SerializeField]
    public string PrevSceneName = "menuscreen";

    /// <summary>
    /// Static and shared between the activity screen and the activities, it holds the index of the
    /// last launched activity.
    /// </summary>
    public static int currentGameID = 0;

    private GameManager() { }
    public static GameManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new GameManager();
            }
            return instance;
        }

    }
    public void SetCurrentScreen()
    {
        CurrentSceneName = SceneManager.GetActiveScene().name;
    }

    public void SetPreviousScreenToCurrentScene()
    {
        PrevSceneName = CurrentSceneName;
    }
    public void SetPreviousScreen(string prevSceneName)
    {
        PrevSceneName = prevSceneName;
    }
    public void GotoPreviousScene()
    {
        SceneManager.LoadScene(PrevSceneName);
    }
    public void ReloadCurrentScene()
    {
        if (CurrentSceneName != null)
        {
            SceneManager.LoadScene(CurrentSceneName);
        }
        else
        {
            SceneManager.LoadScene(SceneManager.GetActiveScene().name);
        }
    }

    public void GotoScene(string sceneName)
    {
        CurrentSceneName = sceneName;
        SceneManager.LoadScene(sceneName);
    }

    public void ExitGame()
    {
        Application.Quit();
    }

}
