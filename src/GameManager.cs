using UnityEngine;
using UnityEngine.UI;

public class GameManager : MonoBehaviour {

    //Instance Storage
    protected static GameManager _Instance;

    public static GameManager Instance {
        get {
            return _Instance;
        }
    }

    //Initializers
    void Awake()
    {

        //If there is already an instance, and this is not it, keep the existing one.
        if (GameManager._Instance != null && GameManager._Instance != this) {
            // A second copy keeps the existing instance and is not itself made persistent.
            Debug.Log("Panel Top can not be initialized twice.");
            return;
        }

        //If there is no Instance yet, this is the Instance.
        GameManager._Instance = this;

        //The instance will persist during all scene changes.
        DontDestroyOnLoad(this.gameObject);
    }

   
}
