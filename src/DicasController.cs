using System.Xml;
using UnityEngine;

/// <summary>
/// Hints for the loaded level: the map's "solution" property lists its swipes (up, down, left,
/// right). While showDicas is on, only the hinted swipe moves a monster.
/// </summary>
public class DicasController : MonoBehaviour {

    public static DicasController instance;

    public bool showDicas;

    // Arrows in the order up, down, left, right.
    public GameObject[] arrows;

    // The goo tutorial's first hint panel.
    public GameObject panelDica1;

    static readonly string[] directionNames = { "up", "down", "left", "right" };
    static readonly Vector2[] directions = { Vector2.up, Vector2.down, Vector2.left, Vector2.right };

    string[] solution = new string[0];
    int step;

    void Awake () {
        instance = this;
    }

    /// <summary>
    /// Called when the level's map has loaded.
    /// </summary>
    public void Init() {
        XmlDocument map = new XmlDocument();
        map.LoadXml(GameController.instance.TMComponent.MapTMX.text);

        XmlNode property = map.SelectSingleNode("/map/properties/property[@name='solution']");
        solution = property != null ? property.Attributes["value"].Value.Split(',') : new string[0];

        step = 0;
        showDicas = false;
        ShowDirection();
    }

    /// <summary>
    /// The hint button: spends one hint and shows the next swipe; with none left, opens the store.
    /// </summary>
    public void ShowDica() {
        if (showDicas || step >= solution.Length)
            return;

        if (GoofyStore.instance.GetItemBalance(GoofyStore.instance.Hints) > 0) {
            GoofyStore.instance.TakeItem(GoofyStore.instance.Hints, 1);
            showDicas = true;
            ShowDirection();
        }
        else {
            GoofyStore.instance.ShowStore();
            PanelTop.Instance.Show(true);
        }
    }

    /// <summary>
    /// After the last step: no direction, so no swipe matches it until the hints end.
    /// </summary>
    public Vector2 GetDicaDirection() {
        int index = DirectionIndex();
        return index < 0 ? Vector2.zero : directions[index];
    }

    /// <summary>
    /// The last step leaves showDicas on until Update: the mover that called this is still in its
    /// swipe, and would move the monster again if the hints ended now.
    /// </summary>
    public void NextDica() {
        step++;
        ShowDirection();
    }

    void Update () {
        if (showDicas && step >= solution.Length)
            showDicas = false;
    }

    public void ShowPanelDica1() {
        panelDica1.SetActive(true);
    }

    /// <summary>
    /// After the tutorial goo is placed: the hints start at the first step, free.
    /// </summary>
    public void FirstDica() {
        panelDica1.SetActive(false);

        step = 0;
        showDicas = step < solution.Length;
        ShowDirection();
    }

    int DirectionIndex() {
        return step < solution.Length ? System.Array.IndexOf(directionNames, solution[step].Trim().ToLower()) : -1;
    }

    void ShowDirection() {
        int index = showDicas ? DirectionIndex() : -1;

        for (int i = 0; i < arrows.Length; i++) {
            arrows[i].SetActive(i == index);
        }

        if (index >= 0) {
            Debug.Log("Hint: " + directionNames[index]);
        }
    }
}
