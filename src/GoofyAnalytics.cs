/*
 * Reports level completions, exits and restarts to Unity Analytics as custom events. It also
 * forwards the same moments to AnalyticsController and EventsController when those singletons
 * exist. Awake keeps one instance alive across scene loads, and callers reach it through the
 * static instance field. Each report method builds a new parameter dictionary on every call, so no
 * state is shared between events.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Analytics;
using System.Collections.Generic;

public class GoofyAnalytics : MonoBehaviour {

    /// <summary>
    /// Set by Awake to the first instance to wake, and null until then, so callers must not use it
    /// before that Awake has run.
    /// </summary>
    public static GoofyAnalytics instance;

	public GoofyAnalytics () { 
	}


	void Awake () {
        // The first instance is kept; a later copy destroys itself.
        if (instance == null){
            instance = this;
        }
        else if (instance != this){
            Destroy(gameObject);
            return;
        }

        // Only the surviving first instance reaches this line, because duplicates return above
        // after destroying their GameObject.
        DontDestroyOnLoad(this);
	}
	
	// Use this for initialization
	void Start () {
		
	}

    public void LevelCompleteEvent(int level, int stars, int time)
    {
        //call the custom event CustomEvent, passing a dictionary "parameters" as an argument
        string EventName = "LevelCompleted";
		IDictionary<string, object> parameters = new Dictionary<string, object>();
        // For level 3 the Level value is the string "Level3" with no space, while the controller
        // logs below use "Level 3" with a space.
        parameters.Add("Level", "Level" + level.ToString());
        parameters.Add("Stars", stars);
        parameters.Add("Time", time);
        
        Analytics.CustomEvent(EventName, parameters);

        // Each secondary logger is null-checked separately, so the Unity Analytics event above is
        // sent even when neither controller exists in the scene.
        if (AnalyticsController.instance != null)
        {
            AnalyticsController.instance.LogEvent("Level Complete", "Level " + level.ToString(), "Stars " + stars.ToString(), 1);
        }

        if (EventsController.instance != null) EventsController.instance.LogEvent("LevelCompleted", level);

    }

    public void ExitLevel(int level, int lives, int currentTime)
    {
        //call the custom event CustomEvent, passing a dictionary "parameters" as an argument
        string EventName = "ExitLevel";
        Dictionary<string, object> parameters = new Dictionary<string, object>();
        parameters.Add("Level", "Level" + level.ToString());
        parameters.Add("Lives", lives);
        parameters.Add("Time", currentTime);

        Analytics.CustomEvent(EventName, parameters);

       
        if (AnalyticsController.instance != null)
        {
            AnalyticsController.instance.LogEvent("Exit Level", "Level " + level.ToString(), "Level " + level.ToString(), 1);
        }

        if (EventsController.instance != null) EventsController.instance.LogEvent("QuitLevel", level);

    }

    public void RestartLevel(int level, int lives, int currentTime)
    {
        //call the custom event CustomEvent, passing a dictionary "parameters" as an argument
        string EventName = "RestartLevel";
        Dictionary<string, object> parameters = new Dictionary<string, object>();
        parameters.Add("Level", "Level" + level.ToString());
        parameters.Add("Lives", lives);
        parameters.Add("Time", currentTime);

        Analytics.CustomEvent(EventName, parameters);

 

        if (AnalyticsController.instance != null)
        {
            AnalyticsController.instance.LogEvent("Restart Level", "Level " + level.ToString(), "Level " + level.ToString(), 1);
        }

        if (EventsController.instance != null) EventsController.instance.LogEvent("RestartedLevel", level);

    }




    /// <summary>
    /// Passes the purchase details straight to Analytics.Transaction with no checks or conversion
    /// of its own.
    /// </summary>
    void EventInApp(string productId, decimal price, string currency, string receipt, string signature)
    {
        Analytics.Transaction(productId, price, currency, receipt, signature);
    }


    /// <summary>
    /// Sends a "gameOver" custom event built only from fixed local values, so every call reports
    /// the same potions, coins and weapon.
    /// </summary>
    void EventExample()
    {
        int potionsLeft = 5;
        int numCoins = 100;
        string activeWeapon = "Weapon_102";
        string EventName = "gameOver";


        //Build the paramter dictionary
        Dictionary<string, object> parameters = new Dictionary<string, object>();
        parameters.Add("potions", potionsLeft);
        parameters.Add("coins", numCoins);
        parameters.Add("activeWeapon", activeWeapon);

        //Call the custom event

        Analytics.CustomEvent(EventName, parameters);
    }

}
