/*
 * Controls one level button on the map. Awake maps the world style to a world index, and Start
 * turns the one-based levelNumber into an index, labels the button and shows the stars. Each frame
 * the stars are refreshed, and the button becomes clickable once the level is completed or its
 * Step reports arrival. Clicking selects the level and opens the level window, or the out-of-lives
 * window when no lives remain.
 */
using UnityEngine;
using UnityEngine.UI;


public class MapButtonLevel : MonoBehaviour {

    public enum WorldStyle
    {
        Green,
        Snow,
        Desert,
        Cemetery,
        Moon
    }

    public WorldStyle worldName;
    private int world;
    public int levelNumber;
    private int buttonOrder;
    private Text textButtonName;
    public Image star1;
    public Image star2;
    public Image star3;
    private LevelManager levelMng;
    private Level level;
    private Button myButton;
    private Step myStep;
    private MapController mc;

    private void Awake()
    {
        myButton = GetComponent<Button>();
        myStep = GetComponent<Step>();

        // Indices follow the enum order, from Green 0 to Moon 4.
        if (worldName == WorldStyle.Green)
        {
            world = 0;
        }
        else if (worldName == WorldStyle.Snow)
        {
            world = 1;
        }
        else if (worldName == WorldStyle.Desert)
        {
            world = 2;
        }
        else if (worldName == WorldStyle.Cemetery)
        {
            world = 3;
        }
        else if (worldName == WorldStyle.Moon)
        {
            world = 4;
        }   
    }

    // Use this for initialization
    void Start () {


        buttonOrder = levelNumber - 1;
        levelMng = FindObjectOfType<LevelManager>();
        SetText();
        SetStars();
        mc = FindObjectOfType<MapController>();
    }
	
	// Update is called once per frame
	void Update () {
        SetStars();
        myButton.interactable = level.completed || myStep.Arrived();
	}

    private void SetText()
    {
        World w = levelMng.GetWorld(world);
        textButtonName = transform.Find("Text").GetComponent<Text>();
        // The label counts across worlds: levelNumber 5 in Snow, with 20-level worlds, shows 25.
        textButtonName.text = (levelNumber + world * w.levels.Length).ToString();   
    }

    private void SetStars()
    {
        World w = levelMng.GetWorld(world);
        // Also sets level, which Update reads, so this must run in Start before the first Update.
        level = w.levels[buttonOrder];
        star1.enabled = (level.stars >= 1 ? true : false);
        star2.enabled = (level.stars >= 2 ? true : false);
        star3.enabled = (level.stars >= 3 ? true : false);
    }

    public void OpenLevel()
    {
        Debug.Log("Try open level");
        if (SaveGame.instance.lifes > 0)
        {
            Debug.Log("Try select level");
            // Passes the zero-based index, not levelNumber.
            LevelManager.instance.SelectLevel(world, buttonOrder);
            Debug.Log("Try ope window");
            FindObjectOfType<MapController>().OpenLevelWindow();
        }
        else
        {
            FindObjectOfType<MapController>().OpenOutoflivesWindow();
        }
        

    }
}
