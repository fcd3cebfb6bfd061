/*
 * Runs one puzzle level. Start loads either a tiled level or a challenge map and counts Finish and
 * Monster objects, and monsters then report through MonsterFinished and OnMonsterOutOfStage.
 * Victory either completes a challenge and returns to the map, or scores the level from seconds
 * per movement into one to three stars, awards points and saves. timePaused grows while gamePaused
 * is set and is subtracted from every time reading. Leaving the level goes through SaveGame before
 * the map loads or the scene reloads.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Lean;

public class GameController : MonoBehaviour {

	public static GameController instance;

    public LeanTouch TouchController;

    public bool finish;
    public GameObject panelWin;
    public int monstersToWin;
    public int monstersArrived;
    public bool movingMonster;

    public int[] levelPoints;
    public int levelTime;

    public GameObject guiLevelTime;
    public GameObject guiLevelPoints;
    public Animator starsAni;

    public Sprite spriteChaoQuebrado;

    public bool gamePaused;
    public ModalController panelPaused;
    public GameObject panelLoading;
    private SaveGame sg;
    private GameObject[] levels;

    public X_UniTMX.TiledMapComponent TMComponent;

    private StoreController sc;
    /// <summary>
    /// Thresholds in whole seconds per movement, compared against the score in SetStars.
    /// </summary>
    private float secondsFor2Star = 10;
    private float secondsFor3Star = 5;

    public Text timePlaying;

    private int totalMovements;

    [HideInInspector]
    public float timePaused;

    public bool isChallenge;

    [HideInInspector]
    public int monstersOnStage;

    public ModalController panelLose;

    public GameObject fundoBrilho;

    public ModalController modalExitLevel;

    public GameObject resetButton;
    public GameObject HelpButton;

    public string mapSceneName = "Map";

    public void ShowPanelExitLevel()
    {
        modalExitLevel.SetActive(true);
    }

    void Awake() {

        if (GameController.instance == null) {

            GameController.instance = this;
        }



        // The help button is shown only once the tutorial for the level being loaded has been
        // passed.
        if (TutorialController.Instance.HasPastTutorial(LevelManager.instance.LevelToLoad()))
        {
            HelpButton.SetActive(true);
        }
        else
        {
            HelpButton.SetActive(false);
        }
    }

	// Use this for initialization
	void Start () {

        sg = SaveGame.instance;

        if (isChallenge)
        {

            LoadChallengeMap(LevelManager.instance.challengeToLoad);
        }
        else
        {

            LoadTiledMap(LevelManager.instance.LevelToLoad());

        }

        // Counts are taken after the map load call; monstersToWin is the number of Finish targets
        // that must be reached.
        monstersToWin = GameObject.FindGameObjectsWithTag("Finish").Length;
        monstersOnStage = GameObject.FindGameObjectsWithTag("Monster").Length;


        sc = FindObjectOfType<StoreController>().GetComponent<StoreController>();

        panelPaused.SetActive(gamePaused);
        panelWin.SetActive(gamePaused);
        panelLoading.SetActive(false);

        if (fundoBrilho != null) {

            fundoBrilho.SetActive(false);
        }
    }

    void LoadTiledMap(int level) {

        TextAsset mapTMX;

        // Level 0 uses its "-complete" map once currentStep is above 0, and level 2 always uses
        // its "-complete" map. Any other level n loads "Levels/leveln", e.g. 5 loads
        // "Levels/level5".
        if(level == 0 && LevelManager.instance.currentStep > 0)
        {
            mapTMX = (TextAsset)Resources.Load("Levels/level0-complete", typeof(TextAsset));
            
        } else if(level == 2)
        {

           mapTMX = (TextAsset)Resources.Load("Levels/level2-complete", typeof(TextAsset));
        }
        else
        {
            mapTMX = (TextAsset)Resources.Load("Levels/level" + level, typeof(TextAsset));
        } 

        
        TMComponent.MapTMX = mapTMX;
        // MapInitialized is the callback and starts DicasController; challenge maps pass null, so
        // it is not started there.
        TMComponent.Initialize(MapInitialized);


    }

    void LoadChallengeMap(string file) {

         TextAsset mapTMX = (TextAsset)Resources.Load("Levels/"+file, typeof(TextAsset));
         TMComponent.MapTMX = mapTMX;
         TMComponent.Initialize(null);
    }


    void MapInitialized()
    {

        Debug.Log("map loaded");
        DicasController.instance.Init();
    }

    public void ResetMap()
    {
        LoadTiledMap(LevelManager.instance.LevelToLoad());
    }

	// Update is called once per frame
	void Update () {

        if (gamePaused) {

            timePaused += Time.deltaTime;
        }
	
	}

    public void OnMonsterOutOfStage() {

        

        Shake.instance.ShakeCam();

        // The lose panel opens when monstersOnStage is below monstersToWin, that is, when fewer
        // monsters remain than Finish targets.
        if (monstersOnStage < monstersToWin) {

            panelLose.SetActive(true);
        }




    }

    public void MonsterFinished() {

        monstersArrived++;


        // Victory runs on the call that brings arrivals up to the Finish count, e.g. the third
        // arrival when monstersToWin is 3.
        if (monstersArrived >= monstersToWin) {

            Victory();

      
        }
    }

    void Victory() {


        if (isChallenge) {

            // Challenge wins skip the win panel and scoring; NextLevel grants a life and loads the
            // map scene.
            LevelManager.instance.CompleteChallengeLevel();

            NextLevel();

        }
        else {

            panelWin.SetActive(true);
            
            GoofyJukebox.instance.Play(GoofyJukebox.instance.musicavitoria);


            string time = Helpers.timeToGameString(GetGameTime());

            guiLevelTime.GetComponent<Text>().text = time;

            int stars = SetStars();

            ShowStars(stars);

            // stars is 1 to 3 here, so levelPoints needs at least three entries.
            // Read before FinishedLoadedLevel moves progress on, which changes what GetGameTime reads.
            int seconds = (int)GetGameTime();

            // FinishedLoadedLevel receives the seconds, the stars and the points for that star
            // count, and its return value is shown as the points gained.
            int pointsToadd = LevelManager.instance.FinishedLoadedLevel(seconds, stars, levelPoints[stars - 1]);

            guiLevelPoints.GetComponent<Text>().text = "+" + pointsToadd;

            sg.openedLastLevel = false;

            GoofyAnalytics.instance.LevelCompleteEvent(LevelManager.instance.CurrentLevel(), stars, seconds);

            SocialController.instance.PostLevel(LevelManager.instance.CurrentLevel());

            sg.SaveGameData();
        }
       
    }

    public float GetGameTime() {

        // When the level being played is the current progress level, time comes from SaveGame's
        // stored level time; otherwise it comes from time since the scene loaded. Both subtract
        // paused time.
        if (LevelManager.instance.LevelToLoad() == LevelManager.instance.CurrentLevel())
        {

            return sg.currentLevelTime - timePaused;
        }
        else
        {

            return Time.timeSinceLevelLoad - timePaused;
        }
    }

    int SetStars() {

        // Raising zero movements to one avoids a division by zero in the score.
        if (totalMovements == 0)
        {
            totalMovements++;
        }

        // The score is whole seconds per movement. For example, 40 seconds over 8 movements gives
        // 5 and passes both checks for 3 stars, 40 over 5 gives 8 and 2 stars, and 40 over 3 gives
        // 13 and 1 star. Each check adds one star, so meeting the 3-star limit also meets the
        // 2-star limit.
        int score = (int)GetGameTime() / totalMovements;

        int stars = 1;

        if (score <= secondsFor3Star) {

            stars++;
        }

        if (score <= secondsFor2Star) {

            stars++;
        }

        if (LevelManager.instance.currentStep <= 2) {

            stars = 3;
        }


        return stars;
    }

    void ShowStars(int stars)
    {

        if(stars == 3){

            fundoBrilho.SetActive(true);
        }

        // Each star schedules one FxEstrela sound, 0.5 seconds apart; any count outside 1 to 3 is
        // shown as one star.
        switch (stars) {

            case 1:

                starsAni.SetTrigger("1star");
                Invoke("FxEstrela", 0.5f);

                break;

            case 2:

                starsAni.SetTrigger("2star");
                Invoke("FxEstrela", 0.5f);
                Invoke("FxEstrela", 1f);

                break;

            case 3:

                starsAni.SetTrigger("3star");
                Invoke("FxEstrela", 0.5f);
                Invoke("FxEstrela", 1f);
                Invoke("FxEstrela", 1.5f);
                break;

            default:
                starsAni.SetTrigger("1star");
                Invoke("FxEstrela", 0.5f);
                break;
        }

    }

    void FxEstrela() {

        GoofyJukebox.instance.Play(GoofyJukebox.instance.estrelaliberarfase);
    }

    public void LoadMap()
    {

        // Logs the exit with lives and whole seconds played, then stores the previous scene and
        // loads the scene named by mapSceneName.
        GoofyAnalytics.instance.ExitLevel(LevelManager.instance.CurrentLevel(), sg.lifes, (int)GetGameTime());

        panelLoading.SetActive(true);
        SaveGame.instance.SavePreviousScene();
        Application.LoadLevel(mapSceneName);
    
    }

    public void LoadStore() {

        sc.OpenStoreWindow();

        PanelTop.Instance.Show(true);
    }

    public void RestartLevel()
    {

        // With lives left, one is spent and the current scene reloads; with none, the life store
        // opens instead and nothing reloads.
        if(sg.lifes > 0)
        {

            GoofyAnalytics.instance.RestartLevel(LevelManager.instance.CurrentLevel(), sg.lifes, (int)GetGameTime());

            SaveGame.instance.TakeLife();
            panelLoading.SetActive(true);
            SaveGame.instance.SavePreviousScene();

            Application.LoadLevel(Application.loadedLevel);
        }
        else
        {

            sc.SwitchLifeStore();

        }
        

    }

    public void PlayGame() {

        gamePaused = false;
        // Finger recording is switched together with the pause flag, so touches are not recorded
        // while the pause panel is up.
        TouchController.RecordFingers = true;
        panelPaused.SetActive(false);
    }

    public void PauseGame() {

        gamePaused = true;
        TouchController.RecordFingers = false;
        panelPaused.SetActive(true);
    }

    public void NextLevel()
    {
        // One life is granted on every call, for challenges and levels alike.
        SaveGame.instance.NewLife(1, false);

        if (AnalyticsController.instance != null)
        {
            AnalyticsController.instance.LogScreen(mapSceneName);
        }

        if (isChallenge) {

            SaveGame.instance.SavePreviousScene();
            panelLoading.SetActive(true);
            Application.LoadLevel(mapSceneName);
        }
        else {
         
            sg.ResetLevelTime();

            // When CurrentLevel is one past LevelToLoad, openedLastLevel is set and previousScene
            // becomes "CompletedLevel" instead of the value SavePreviousScene would store.
            if ((LevelManager.instance.LevelToLoad() + 1 == LevelManager.instance.CurrentLevel()) && !sg.openedLastLevel)
            {

                sg.openedLastLevel = true;
            }


            if ((LevelManager.instance.LevelToLoad() + 1 == LevelManager.instance.CurrentLevel()))
            {

                SaveGame.instance.previousScene = "CompletedLevel";
            }
            else
            {

                SaveGame.instance.SavePreviousScene();
            }

            panelLoading.SetActive(true);
            
            Application.LoadLevel(mapSceneName);
        }
    }

    public void AddGameMovement()
    {

        // Each movement lowers the seconds-per-movement score that SetStars computes.
        totalMovements++;
    }

    public void OpenTutorials()
    {
        TutorialController.Instance.Open(true);
    }

    void ShowPanel(GameObject panel)
    {
        panel.SetActive(true);

        Animator panelAni = panel.GetComponent<Animator>();

        // The show animation and opening sound run only for panels that have an Animator; other
        // panels are just activated.
        if(panelAni != null)
        {
            panelAni.SetTrigger("show");

            GoofyJukebox.instance.Play(GoofyJukebox.instance.layoutabrindo);

        }

    }


}
