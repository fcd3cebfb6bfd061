using UnityEngine;

public class TimeController : MonoBehaviour {


	// Use this for initialization
	void Start () {
        DontDestroyOnLoad(this);

        // Counts the roulette timer down once a second. The object survives scene loads.
        InvokeRepeating("TimeRoulette", 0, 1);             //no delay, repeat every 1s
    }



    protected void TimeRoulette()
    {
        if (SaveGame.instance == null)
            return;
        // Stops at exactly zero.
        if (SaveGame.instance.timeNewRoulette == 0)
            return;
        SaveGame.instance.timeNewRoulette--;
    }

}
