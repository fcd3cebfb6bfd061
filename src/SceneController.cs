using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneController : MonoBehaviour {

    //Instance Storage
    protected static SceneController _Instance;

    public static SceneController Instance {
        get {
            return _Instance;
        }
    }

    //Initializers
    void Awake()
    {

        //If there is already an instance, and this is not it, keep the existing one.
        if (SceneController._Instance != null && SceneController._Instance != this) {
            Debug.Log("SceneController can not be initialized twice.");
            return;
        }

        //If there is no Instance yet, this is the Instance.
        SceneController._Instance = this;
       
    }

    //Delegates
    public delegate void OnSceneUpdatedDelegate();
    public delegate void OnSceneLeaveDelegate();

    //Actions
    public OnSceneUpdatedDelegate OnSceneUpdated;
    /// <summary>
    /// Typed with the updated delegate; OnSceneLeaveDelegate has the same signature.
    /// </summary>
    public OnSceneUpdatedDelegate OnSceneLeave;

    //Stores the actual scene name;
    protected string _ActualName = string.Empty;

    /// <summary>
    /// Records the loaded scene name and notifies listeners such as CanvasPermanent.
    /// </summary>
    void OnLevelWasLoaded()
    {

        Scene scene = SceneManager.GetActiveScene();
        _ActualName = scene.name;

        if (OnSceneUpdated != null) {
            OnSceneUpdated();
        }
    }

    void OnLevelExit()
    {
        if (OnSceneLeave != null) {
            OnSceneLeave();
        }
    }

    public bool IsMain()
    {
        // Accepts both the bare scene name and the path-prefixed form.
        return (_ActualName.Equals("Main") || _ActualName.Equals("_Scenes/Main"));
    }

    public bool IsMap()
    {
        return (_ActualName.Equals("Map") || _ActualName.Equals("_Scenes/Map"));
    }

    public bool IsLevel() {

        // Both tiled and challenge scenes count as a level.
        return (_ActualName.Equals("TiledLevels") || _ActualName.Equals("_Scenes/TiledLevels") || _ActualName.Equals("ChallengeLevels") || _ActualName.Equals("_Scenes/ChallengeLevels"));
    }

    public void LoadScene(string name) {


        // Leave listeners run before the new scene starts loading.
        OnLevelExit();
        SceneManager.LoadScene(name);

    }
}
