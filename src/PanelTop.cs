using UnityEngine;

/// <summary>
/// Panel Top.
/// This panel shows the player's lifes, coins and roulette.
/// </summary>
public class PanelTop : MonoBehaviour {

    /// <summary>
    /// Set in Awake. A second panel logs a message and returns without being destroyed or
    /// registered.
    /// </summary>
    protected static PanelTop _Instance;
    protected GuiLifes _GuiLifes;
	protected GuiCoins _GuiCoins;
	protected GuiRoulette _GuiRoulette;


	public static PanelTop Instance {
		get {
			return _Instance;
		}
	}
    public GuiLifes GuiLifes {
        get {
            return _GuiLifes;
        }
    }
	public GuiCoins GuiCoins
	{
		get {
			return _GuiCoins;
		}
	}
	public GuiRoulette GuiRoulette
	{
		get {
			return _GuiRoulette;
		}
	}

    void Awake() {
        if (_Instance != null && _Instance != this) {
            Debug.Log("Panel Top can not be initialized twice.");
            return;
        }

        // Init runs before _Instance is assigned and subscribes to SceneController, so
        // SceneController.Instance must exist by this Awake.
        Init();

        _Instance = this;

        // The panel starts hidden until some caller runs Show(true).
        Show(false);
    }

    void Init() {
        _GuiLifes = gameObject.GetComponent<GuiLifes>();
		_GuiCoins = gameObject.GetComponent<GuiCoins>();
		_GuiRoulette = gameObject.GetComponent<GuiRoulette>();

        SceneController.Instance.OnSceneLeave += ClearEvents;
    }

    public void Show(bool show) {
        gameObject.SetActive(show);
    }

    /// <summary>
    /// Runs on scene leave and clears delegates on the lives and coins components only.
    /// </summary>
    void ClearEvents() {
        _GuiLifes.ClearDelegates();
		_GuiCoins.ClearDelegates();
    }

}
