/*
 * Keeps one music controller alive across scene loads and picks the music track for each new
 * scene. Main and Map share the menu track. Level scenes stop the current music and choose a track
 * from the level number.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MusicGame : MonoBehaviour
{

    public static MusicGame instance;
    GameObject musica;

    void Awake()
    {

        // The first instance persists. Any later copy, such as one placed in a reloaded scene,
        // destroys its own object.
        if (!instance)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else if (instance != this)
        {
            Destroy(gameObject);
        }
    }

    void Start()
    {
    }

    /// <summary>
    /// Unity calls this after each scene load.
    /// </summary>
    void OnLevelWasLoaded(int level)
    {
        PlayMusic();
    }

    string previousLoadedLevel;
    public void PlayMusic()
    {

        Scene scene = SceneManager.GetActiveScene();
        if(IsMainMusic(scene.name)){
            // The menu track is restarted only on first load or when coming from a non-menu scene,
            // so moving between Main and Map keeps it playing.
            if(previousLoadedLevel == null || !IsMainMusic(previousLoadedLevel)) {
                JukeboxPlayer.control.Stop("Music", 1f, this.gameObject);
                JukeboxPlayer.control.Play("Music", "MusicaMenuprincipal", true, 0.1f, this.gameObject);
            }
        }
        else if(IsLevelMusic(scene.name)){
            JukeboxPlayer.control.Stop("Music", 1f, this.gameObject);
            // Tracks change in bands of 20 levels: 25 selects the second track, and 80 or above
            // selects the last.
            if(LevelManager.instance.LevelToLoad() < 20) {
                JukeboxPlayer.control.Play("Music", "MusicaGrama", true, 0.1f, this.gameObject);
            }
            else if(LevelManager.instance.LevelToLoad() < 40) {
                JukeboxPlayer.control.Play("Music", "MusicaNeve", true, 0.1f, this.gameObject);
            }
            else if(LevelManager.instance.LevelToLoad() < 60) {
                JukeboxPlayer.control.Play("Music", "MusicaPiramide", true, 0.1f, this.gameObject);
            }
            else if(LevelManager.instance.LevelToLoad() < 80) {
                JukeboxPlayer.control.Play("Music", "MusicaCemiterio", true, 0.1f, this.gameObject);
            }
            else {
                JukeboxPlayer.control.Play("Music", "MusicaLua", true, 0.1f, this.gameObject);
            }
        }
        // Recorded for every scene, including ones that match neither group, so the next menu
        // check compares against the scene just left.
        previousLoadedLevel = scene.name;
    }

    protected bool IsMainMusic(string name){
        return IsMain(name) || IsMap(name);
    }

    protected bool IsLevelMusic(string name){
        return IsLevel(name);
    }

    /// <summary>
    /// Each scene name is accepted both bare and with the "_Scenes/" prefix.
    /// </summary>
    protected bool IsMain(string name){
        return name.Equals("Main") || name.Equals("_Scenes/Main");
    }

    protected bool IsMap(string name){
        return name.Equals("Map") || name.Equals("_Scenes/Map");
    }

    protected bool IsLevel(string name){
        return name.Equals("TiledLevels") || name.Equals("_Scenes/TiledLevels") || name.Equals("ChallengeLevels") || name.Equals("_Scenes/ChallengeLevels");
    }

}
