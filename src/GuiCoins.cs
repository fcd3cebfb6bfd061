using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class GuiCoins : MonoBehaviour {

	public delegate void OnButtonPlusClickDelegate();
	public Text textPlayerCoins;
	public OnButtonPlusClickDelegate OnButtonPlusClick;

	protected int _AmountAux;
	protected int _AmountBefore;
	protected int _AmountActual;
	protected bool _Animating;

	protected float _Factor;
	protected float _FactorSeed;

	protected bool _CanUpdate = true;
	protected float _DelayLock = 0;
	protected Coroutine _DelayRoutine;
	
	

	// Use this for initialization
	void Start () {
		InvokeRepeating("UpdateGui", 0, .1f); //no delay, repeat every 0.1s

        // All three start equal to the store, so the first poll finds no change and no animation
        // runs at start.
        _AmountAux = _AmountBefore =  _AmountActual = GoofyStore.instance.Coins.amount;
		UpdateText();
	}
	
    /// <summary>
    /// Adds change to the store's coins, then forces an immediate check instead of waiting for the
    /// poll. The shown value always comes from the store.
    /// </summary>
    public void UpdateCoins(int change)
    {
        GoofyStore.instance.GiveItem(GoofyStore.instance.Coins, change);
        UpdateGui();
    }

    void UpdateGui()
    {
        // While a SetDelay lock is active or a count animation runs, changes wait. The next 0.1 s
        // poll after that picks them up.
        if (!_CanUpdate || _Animating)
        {
            return;
        }

        if (_AmountActual != GoofyStore.instance.Coins.amount)
        {

            _AmountAux = _AmountBefore = _AmountActual;
            _AmountActual = GoofyStore.instance.Coins.amount;

            // Coroutines cannot start on an inactive object, so the text is set directly.
            if (this.gameObject.activeInHierarchy)
            {
                _Animating = true;
                StartCoroutine(AnimationCoroutine());
            }
            else
            {
                _AmountAux = _AmountBefore = _AmountActual;
                UpdateText();
            }

        }
    }


    IEnumerator AnimationCoroutine()
    {

        float timeWait = 0.05f;

        int delta = Mathf.Abs(_AmountActual - _AmountBefore);
        // 0.6 s in 0.05 s steps, about 12 steps. A change of 100 moves 8 per step (8.33
        // truncated). A change under 12 moves 0 per step.
        float timesRun = 0.6f / timeWait;
        float deltaRun = delta / timesRun;




        for (int i = 0; i < timesRun; i++)
        {
            _AmountAux += _AmountActual > _AmountBefore ? (int)deltaRun : (int)-deltaRun;
            textPlayerCoins.text = _AmountAux.ToString();
            yield return new WaitForSeconds(timeWait);
        }

        // Sets the exact amount counted to, covering the remainder lost to truncation. A change
        // made meanwhile is counted by the next animation.
        UpdateText();
        _Animating = false;
    }

    // Deactivating stops a running count animation, so its final amount is shown at once.
    void OnDisable()
    {
        _Animating = false;
        UpdateText();
    }

    void UpdateText()
	{
		textPlayerCoins.text = _AmountActual.ToString();
	}

	public void OnButtonPlusClickAction()
	{

        // The click sound plays only if a tagged MusicController exists. The delegate fires either
        // way.
        GameObject musicController = GameObject.FindGameObjectWithTag("MusicController");
        if (musicController != null)
        {
            MusicController mus = musicController.GetComponent<MusicController>();
            if (mus != null)
            {
                mus.PlayBotao();
            }
        }

        if (OnButtonPlusClick != null)
		{
			OnButtonPlusClick();
		}
	}

	public void ClearDelegates()
	{
		OnButtonPlusClick = null;
	}


	public void SetDelay(float delay)
	{
		
		// Only one countdown runs at a time. A new delay replaces the remaining time and is not
		// added to it.
		if (!_CanUpdate && _DelayRoutine != null)
		{
			StopCoroutine(_DelayRoutine);
		}

		_DelayLock = delay;
		_CanUpdate = false;
		_DelayRoutine = StartCoroutine(DelayCoroutine());
	}

	IEnumerator DelayCoroutine()
	{
		// Counts scaled time, so while Time.timeScale is 0 the lock stays on.
		while( _DelayLock > 0)
		{
			_DelayLock -= Time.deltaTime;
			yield return null;
		}

		_CanUpdate = true;
		_DelayLock = 0;

	}

}
