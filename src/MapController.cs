/*
 * Runs the level map screen. On start it checks SaveGame.instance.previousScene and either
 * advances to the next level or reopens a pending challenge. It then opens the level, challenge,
 * gift, roulette, store and life panels on demand. Playing a level or challenge takes one life
 * through SaveGame and loads the scene with SceneController. With no lives left, it shows either
 * the one-time free-lives panel or the life store. Awake hooks the top bar's plus buttons to the
 * life and store windows, and Start sets the static instance to the first MapController that runs.
 */
using UnityEngine;
using UnityEngine.UI;
using SmartLocalization;

public class MapController : MonoBehaviour
{

    // Vrbls
    public static MapController instance;
    public SpinController spinController;

    public GameObject panelRoulette, panelVideoRoulette, modalVideoRoulette;

    private GameObject panelStore;
    public ModalController panelLevel;
    public GameObject panelChallenge, modalChallenge;
    public GameObject panelGift;
    public ModalController panelOutoflives, panelLifeStore;
    public GameObject panelFreeLives;

    private VerticalDrag swipe;
    private SaveGame sg;
    private GuiLifes gl;
    private GuiCoins gc;

    public GameObject panelLoading;
    public GameObject star1, star2, star3;
    public Text levelName, levelTime;
    public Text monsterName;
    public Button[] lockChallenge;
    public int[] challengePrice;
    public GameObject buttonStore, buttonHome;

    void Awake()
    {
        panelStore = GoofyStore.instance.panelStore;
        // Awake hides the loading, roulette, video roulette, level and life-store panels before
        // any Start runs, so the map opens with none of them showing.
        panelLoading.SetActive(false);
        panelRoulette.SetActive(false);
        panelVideoRoulette.SetActive(false);
        panelLevel.SetActive(false);
        panelLifeStore.SetActive(false);
        // The lives plus button opens the out-of-lives modal, and the coins plus button opens the
        // store.
        PanelTop.Instance.GuiLifes.OnButtonPlusClick += OpenOutoflivesWindow;
        PanelTop.Instance.GuiCoins.OnButtonPlusClick += OpenStoreWindow;
    }

    void Start()
    {
        // Only the first MapController to start becomes the static instance; later ones leave the
        // earlier reference in place.
        if (!instance)
        {
            instance = this;
        }
        sg = SaveGame.instance;
        gl = GetComponent<GuiLifes>();
        gc = GetComponent<GuiCoins>();

        // ShowGift reads CurrentLevel before the branches below may call SelectNewLevel.
        ShowGift();

        swipe = GameObject.FindObjectOfType<VerticalDrag>();

        // After a completed level, the selection advances. The level window opens after 2 s,
        // except at steps 20, 41, 62, 83 and 104, where no window is opened.
        if (SaveGame.instance.previousScene == "CompletedLevel")
        {
            LevelManager.instance.SelectNewLevel();
            int step = LevelManager.instance.currentStep;
            if (step != 20 && step != 41 && step != 62 && step != 83 && step != 104)
            {
                Invoke("OpenLevelWindow", 2f);
            }
        }
        else if (SaveGame.instance.previousScene == "ChallengeLevels")
        {
            // When StillOnChallenge holds, the current step picks the challenge slot: 20 gives 0,
            // 41 gives 1, 62 gives 2, 83 gives 3, and any other step keeps 0. The challenge panel
            // then opens only while lives remain. Otherwise the map moves on to the next level.
            if (SaveGame.instance.StillOnChallenge())
            {
                int levelPos = 0;
                if (LevelManager.instance.currentStep == 20)
                {
                    levelPos = 0;
                }
                else if (LevelManager.instance.currentStep == 41)
                {
                    levelPos = 1;
                }
                else if (LevelManager.instance.currentStep == 62)
                {
                    levelPos = 2;
                }
                else if (LevelManager.instance.currentStep == 83)
                {
                    levelPos = 3;
                }
                LevelManager.instance.SelectChallenge(levelPos);
                if (SaveGame.instance.lifes > 0)
                {
                    ShowPanel(panelChallenge, modalChallenge);
                }
            }
            else
            {
                LevelManager.instance.SelectNewLevel();
                if (LevelManager.instance.currentStep == 41)
                {
                    // At step 41, the rate prompt is shown with argument 3 before the delayed
                    // level window.
                    RateController.instance.ShowRate(3);
                }
                Invoke("OpenLevelWindow", 2f);
            }
        }
    }

    public void ShowLeftButtons()
    {
        buttonStore.SetActive(true);
        buttonHome.SetActive(true);
    }

    void ShowGift()
    {
        int level = LevelManager.instance.CurrentLevel();
        bool show = false;
        // The gift panel shows at levels 20, 40, 60 and 80 while the matching gifts slot is still
        // 0. For example, level 40 checks gifts[1]. Any other level hides the panel.
        show = show || (level == 20 && SaveGame.instance.gifts[0] == 0);
        show = show || (level == 40 && SaveGame.instance.gifts[1] == 0);
        show = show || (level == 60 && SaveGame.instance.gifts[2] == 0);
        show = show || (level == 80 && SaveGame.instance.gifts[3] == 0);
        panelGift.SetActive(show);
    }

    public void LoadHome() {
        panelLoading.SetActive(true);
        SaveGame.instance.SavePreviousScene();
        SceneController.Instance.LoadScene("_Scenes/Main");
    }

    public void OpenChallengeWindow() {
        ShowPanel(panelChallenge, modalChallenge);
    }

    public void OpenGiftWindow()
    {
        ShowPanel(panelGift);
    }

    public void OpenRouletteWindow()
    {
        if (panelRoulette != null) {
            ShowPanel(panelRoulette);
        }
    }

    public void OpenOutoflivesWindow()
    {
        panelOutoflives.SetActive(true);
    }

    public void OpenVideoRouletteWindow()
    {
        if (PlayerPrefs.HasKey("FirstSpin"))
        {
            if (panelVideoRoulette != null)
            {
                ShowPanel(panelVideoRoulette, modalVideoRoulette);
            }
        }
        else
        {
            PlayerPrefs.SetInt("FirstSpin", 1);
            PlayerPrefs.Save();
            OpenRouletteWindow();
        }
    }

    public void CloseRouletteWindow() {
        panelRoulette.SetActive(false);
    }

    void ShowPanel(GameObject panel, GameObject modal = null)
    {
        // When no modal is passed, the panel itself is animated. The show trigger and the opening
        // sound play only if that object has an Animator; otherwise the panel simply appears.
        if (modal == null) {
            modal = panel;
        }
        panel.SetActive(true);
        Animator anim = modal.GetComponent<Animator>();
        if (anim != null) {
            anim.SetTrigger("show");
            GoofyJukebox.instance.Play(GoofyJukebox.instance.layoutabrindo);
        }
    }

    public void OpenStoreWindow()
    {
        // The store canvas stays disabled while the panel activates. ActiveCanvasStore turns it
        // back on through Invoke 0.2 s later.
        GoofyStore.instance.GetComponent<Canvas>().enabled = false;
        panelStore.SetActive(true);
        Invoke("ActiveCanvasStore", 0.2f);
        AdsController.instance.UpdateStore();
    }

    void ActiveCanvasStore() {
        GoofyStore.instance.GetComponent<Canvas>().enabled = true;
    }

    public void CloseStoreWindow() {
        panelStore.SetActive(false);
        GoofyStore.instance.GetComponent<Canvas>().enabled = false;
    }

    public void OpenLevelWindow()
    {
        Debug.Log("Try set active");
        // Pickers are searched after the panel is activated. FindObjectsOfType returns only active
        // objects, so pickers inside an inactive panel would not be found.
        panelLevel.SetActive(true);
        Debug.Log("Try select monster");
        SelectMonster();
        Debug.Log("Try pick");
        PickMonster[] pickers = GameObject.FindObjectsOfType<PickMonster>();
        foreach (PickMonster picker in pickers)
        {
            picker.Checkme();
        }
        Debug.Log("Try translate");
        string levelNumberText = LanguageManager.Instance.GetTextValue("LevelNumber");
        // The localized LevelNumber text has a $ marker, which is replaced by the one-based level
        // number. For example, a LevelToLoad of 4 displays 5.
        levelName.text = levelNumberText.Replace("$", (LevelManager.instance.LevelToLoad() + 1).ToString());
        Debug.Log("Try panel time");
        SetPanelTime();
        Debug.Log("Try panel stars");
        SetPanelStars();
    }

    void SelectMonster()
    {
        GoofyProduct equipped = GoofyStore.instance.GetEquippedVirtualGood();
        if (equipped == null)
        {
            // When nothing is equipped, MonsterTricornio is equipped, so the window opens with a
            // monster selected.
            GoofyStore.instance.EquipVirtualGood(GoofyStore.instance.MonsterTricornio);
            equipped = GoofyStore.instance.GetEquippedVirtualGood();
        }
    }

    void SetPanelStars()
    {
        // Stars are lit cumulatively from the level's star count. For example, 2 shows star1 and
        // star2 and hides star3. Counts outside 0 to 3 leave all three unchanged.
        switch (LevelManager.instance.LevelStars())
        {
            case 0:
                star1.SetActive(false);
                star2.SetActive(false);
                star3.SetActive(false);
                break;
            case 1:
                star1.SetActive(true);
                star2.SetActive(false);
                star3.SetActive(false);
                break;
            case 2:
                star1.SetActive(true);
                star2.SetActive(true);
                star3.SetActive(false);
                break;
            case 3:
                star1.SetActive(true);
                star2.SetActive(true);
                star3.SetActive(true);
                break;
        }
    }

    void SetPanelTime()
    {
        // 0 = no time
        if (LevelManager.instance.LevelTime() == 0)
        {
            // A time of zero hides the whole time row, which is the Text's parent. Any other value
            // shows the row and formats the time with Helpers.timeToGameString.
            levelTime.transform.parent.gameObject.SetActive(false);
        }
        else
        {
            levelTime.transform.parent.gameObject.SetActive(true);
            levelTime.text = Helpers.timeToGameString(LevelManager.instance.LevelTime());
        }
    }

    public void LoadChallenge()
    {
        // A life is taken before loading. The previous scene is saved so that Start can take the
        // ChallengeLevels branch on return. With no lives, the life store opens instead.
        if (sg.lifes > 0)
        {
            sg.TakeLife();
            panelLoading.SetActive(true);
            SaveGame.instance.SavePreviousScene();
            SceneController.Instance.LoadScene("ChallengeLevels");            
        }
        else
        {
            panelLifeStore.SetActive(true);
        }
    }

    public void CompleteChallenge() {
        // The price is indexed by currentWorld, so challengePrice needs an entry for every world.
        // With enough coins, the coins are spent, the challenge is marked purchased, the next
        // level is selected and its window opens 2 s later. Short of coins, nothing happens.
        if (GoofyStore.instance.Coins.amount >= challengePrice[LevelManager.instance.currentWorld])
        {
            GoofyStore.instance.Coins.Take(challengePrice[LevelManager.instance.currentWorld]);
            LevelManager.instance.PurchaseChallenge();
            LevelManager.instance.SelectNewLevel();
            Invoke("OpenLevelWindow", 2f);
        }
    }

    public void BtnLoadLevel()
    {
        if (sg.lifes > 0)
        {
            sg.TakeLife();
            // When the chosen level is the newest one and has not been opened before,
            // openedLastLevel is set and the level time is reset once. Replays of earlier levels
            // skip this step.
            if (LevelManager.instance.LevelToLoad() == LevelManager.instance.CurrentLevel())
            {
                // Is current level
                if (!sg.openedLastLevel)
                {
                    // First time
                    sg.openedLastLevel = true;
                    sg.ResetLevelTime();
                }
            }
            panelLoading.SetActive(true);
            SaveGame.instance.SavePreviousScene();
            SceneController.Instance.LoadScene("_Scenes/TiledLevels");
        }
        else
        {
            // The first out-of-lives case, where FirstTimeOutOfLives is missing or 0, offers free
            // lives, and OpenFreeLives sets the flag to 1. Later cases open the life store.
            if (PlayerPrefs.GetInt("FirstTimeOutOfLives", 0) <= 0) {
                OpenFreeLives();
            } else {
                panelLifeStore.SetActive(true);
            }
        }
    }

    public void CloseLevelWindow()
    {
        panelLevel.SetActive(false);
    }

    public void OpenFreeLives()
    {
        PlayerPrefs.SetInt("FirstTimeOutOfLives", 1);
        panelFreeLives.SetActive(true);
    }

    public void GiveLives() {        
        // Grants five lives through SaveGame, then closes the free-lives panel.
        SaveGame.instance.NewLife(5, false);
        panelFreeLives.SetActive(false);
    }

}
