/*
 * Lets the player place a goo object on tiles. A button toggles a placing mode; while it is on, a
 * tap or click on a goo-layer collider tagged "TileGosma" with no "Box" collider at the same point
 * spawns the goo prefab there. Opening the mode moves the "Tile"-tagged objects onto the
 * tilesLayer layer, and closing moves them to disabledTilesLayer while the button sprite and the
 * hints button switch back. The count shown is the GoofyStore Goo balance, which is read again
 * every frame. A placement takes one Goo unless it happens in the goo tutorial, and with no Goo
 * left the button opens the store instead.
 */
using UnityEngine;
using UnityEngine.UI;

public class GosmaController : MonoBehaviour
{
    public static GosmaController instance;

    public GameObject gosma;

    public Sprite btnCancelImage;
    /// <summary>
    /// Sprite the button had at Awake, restored by CloseGosmaPanel after btnCancelImage was shown
    /// while placing.
    /// </summary>
    Sprite btnImage;
    Button myButton;

    public Button dicasButton;

    /// <summary>
    /// Update raycasts input only while this is set.
    /// </summary>
    bool openPanel = false;

    /// <summary>
    /// World positions indexed by touch fingerId, grown in Update when a fingerId does not fit.
    /// </summary>
    Vector2[] touches = new Vector2[5];
    RaycastHit2D hit;
    RaycastHit2D hitBox;
    RaycastHit2D hitMouse;

    public LayerMask tilesLayer;
    public LayerMask gooLayer;
    public LayerMask disabledTilesLayer;

    public Text gosmaLeftText;

    public int gosmaLeft = 5;

    public GameObject panelGosma;
    public GameObject panelVideoGosma;

    /// <summary>
    /// Set only by GosmaTutorial and never cleared here; while set, placements cost no Goo and call
    /// FirstDica.
    /// </summary>
    bool gosmaTutorial;

    public DicasController dicasController;

    public GameObject panelTutorialPutGosma;

    public bool tutorial = false;

    /// <summary>
    /// Cooldown gate for touch input: cleared on a frame with touches while placing, and set again
    /// by CanTouchAgain three seconds later.
    /// </summary>
    bool canTouchThis = true;
    /// <summary>
    /// Set after a placement in tutorial mode, after which Update keeps the button non-interactable
    /// every frame.
    /// </summary>
    bool disableMe;


    void Awake()
    {
        instance = this;

        myButton = GetComponent<Button>();

        // Records the original sprite before any swap, since Awake runs before SwitchGosmaPanel
        // can replace it.
        btnImage = myButton.image.sprite;
    }

    // True while the goo panel is open (placing mode).
    public bool isShow()
    {
        return openPanel;
    }

    void Start()
    {
        gosmaLeft = GoofyStore.instance.GetItemBalance(GoofyStore.instance.Goo);
        gosmaLeftText.text = gosmaLeft.ToString();

        if (!tutorial && LevelManager.instance.currentStep == 2)
        {
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// Lowers the shown count, not below zero, and separately takes one Goo from the store and logs
    /// "GooUsed" only while the store balance is positive.
    /// </summary>
    private void Decrease()
    {
        if (gosmaLeft > 0)
        {
            gosmaLeft--;
            gosmaLeftText.text = gosmaLeft.ToString();
        }

        if (GoofyStore.instance.GetItemBalance(GoofyStore.instance.Goo) > 0)
        {
            GoofyStore.instance.TakeItem(GoofyStore.instance.Goo, 1);
			EventsController.instance.LogEvent ("GooUsed", 1);
        }
    }

    /// <summary>
    /// Toggles placing mode. When opening, it reads the balance; with zero Goo it shows the store
    /// and top panel and openPanel stays false. After a close openPanel is also false, so the block
    /// below applies only the open-state UI.
    /// </summary>
    public void SwitchGosmaPanel()
    {
        if (openPanel)
            CloseGosmaPanel();
        else
        {
            gosmaLeft = GoofyStore.instance.GetItemBalance(GoofyStore.instance.Goo);
            if (gosmaLeft > 0)
            {
                openPanel = true;
            }
            else
            {
                GoofyStore.instance.ShowStore();
                PanelTop.Instance.Show(true);
            }
        }

        if (openPanel)
        {

            panelGosma.SetActive(true);

            gosmaLeftText.enabled = false;
            TilesLayer(tilesLayer);

            myButton.image.sprite = btnCancelImage;

            dicasButton.interactable = false;
        }

    }

    public void CloseGosmaPanel()
    {
        openPanel = false;
        panelGosma.SetActive(false);

        gosmaLeftText.enabled = true;

        TilesLayer(disabledTilesLayer);

        myButton.image.sprite = btnImage;

        dicasButton.interactable = true;
    }

    /// <summary>
    /// Opens placing mode without checking the Goo balance and marks the tutorial, so the next
    /// placement is free and shows the first hint.
    /// </summary>
    public void GosmaTutorial()
    {
        openPanel = true;
        gosmaTutorial = true;
        panelGosma.SetActive(true);

        gosmaLeftText.enabled = false;

        TilesLayer(tilesLayer);

        myButton.image.sprite = btnCancelImage;

        dicasButton.interactable = false;

        dicasController.ShowPanelDica1();
    }

    /// <summary>
    /// Activates the panel and, only if it has an Animator, fires "show" and plays the opening
    /// sound.
    /// </summary>
    private void ShowPanel(GameObject panel)
    {
        panel.SetActive(true);

        Animator anim = panel.GetComponent<Animator>();

        if (anim != null)
        {
            anim.SetTrigger("show");

            GoofyJukebox.instance.Play(GoofyJukebox.instance.layoutabrindo);
        }
    }

    /// <summary>
    /// For example a mask of value 256, layer 8 only, puts each tile on layer 8.
    /// </summary>
    private void TilesLayer(LayerMask currentlayer)
    {
        // Only active objects are found, so inactive tiles keep their layer.
        GameObject[] tiles = GameObject.FindGameObjectsWithTag("Tile");

        // The mask holds one bit, for the layer whose index the tiles take.
        foreach (var tile in tiles)
            tile.layer = (int)Mathf.Log(currentlayer, 2);
    }

	// Update is called once per frame
	void Update()
	{

        if (GoofyStore.instance != null)
        {
            // Overrides the decrement in Decrease with the store balance on the next frame.
            gosmaLeft = GoofyStore.instance.GetItemBalance(GoofyStore.instance.Goo);
            gosmaLeftText.text = "" + gosmaLeft;
        }

		if (openPanel)
		{
            bool touched = false;

            //movel
            if (Input.touchCount > 0 && canTouchThis)
            {
                // The cooldown starts on any frame with touches, whatever they hit, so taps in the
                // next three seconds are ignored.
                canTouchThis = false;
                Invoke("CanTouchAgain", 3f);

                foreach (Touch touch in Input.touches)
                {
                    // fingerId indexes the array directly; fingerId 6, for example, grows it to 7
                    // entries.
                    if (touch.fingerId >= touches.Length)
                        System.Array.Resize(ref touches, touch.fingerId + 1);

                    touches[touch.fingerId] = Camera.main.ScreenToWorldPoint(touch.position);

                    if (touch.phase == TouchPhase.Began)
                    {
                        // A zero direction makes the raycast a point test at the touch position.
                        hit = Physics2D.Raycast(touches[touch.fingerId], Vector2.zero, Mathf.Infinity, gooLayer);

                        // A tile counts only if no collider on the "Box" layer lies at the same
                        // point.
                        int layermask = 1 << LayerMask.NameToLayer("Box");

                        hitBox = Physics2D.Raycast(touches[touch.fingerId], Vector2.zero, Mathf.Infinity, layermask);

                        if (hit.collider != null && hitBox.collider == null && hit.collider.CompareTag("TileGosma"))
                        {
                            touches[touch.fingerId] = hit.transform.position;
                            touched = true;

                            PutGosma(hit.transform.position);

                            // Stops after one placement, so other touches that frame are not
                            // handled.
                            break;

                        }
                    }
                }
            }

            //emulador
            if (Input.touchCount == 0 && Input.GetButtonDown("Fire1"))
            {
                // Mouse input, for the editor, has no touch cooldown. A click that a touch
                // simulates comes with the touch, so it is left to the touch path above.
                Vector2 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);

                hitMouse = Physics2D.Raycast(mousePos, Vector2.zero, Mathf.Infinity, gooLayer);

                int layermask = 1 << LayerMask.NameToLayer("Box");

                hitBox = Physics2D.Raycast(mousePos, Vector2.zero, Mathf.Infinity, layermask);

                if (hitMouse.collider != null && hitBox.collider == null && hitMouse.collider.CompareTag("TileGosma"))
                {
                    touched = true;

                    PutGosma(hitMouse.transform.position);
                }
            }
        }

        // Before step 2 the button is forced non-interactable every frame.
        if (LevelManager.instance.currentStep <= 1)
            myButton.interactable = false;


        if (disableMe)
        {
            myButton.interactable = false;
        }
	}

    /// <summary>
    /// Called by name through Invoke.
    /// </summary>
    void CanTouchAgain()
    {
        canTouchThis = true;
    }

    /// <summary>
    /// Closing the mode first clears openPanel, so no later input places another goo until the mode
    /// is opened again; then the prefab is spawned at the tile position and the cost or tutorial
    /// effects follow.
    /// </summary>
    private void PutGosma(Vector3 touchPosition)
    {
        if (panelTutorialPutGosma != null)
            panelTutorialPutGosma.SetActive(false);

        CloseGosmaPanel();

        Instantiate(gosma, touchPosition, Quaternion.identity);

        GoofyJukebox.instance.Play(GoofyJukebox.instance.gosma);

        if (!gosmaTutorial) Decrease();

        if (gosmaTutorial && dicasController != null)
            dicasController.FirstDica();

        if (tutorial)
            disableMe = true;
    }

}
