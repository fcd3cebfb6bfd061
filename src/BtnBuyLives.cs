using UnityEngine;
using UnityEngine.UI;

public class BtnBuyLives : MonoBehaviour {
	

	Button btn;

	// Use this for initialization
	void Start () {
		// Polled once a second. Buying is possible only when lives are zero or below.
		InvokeRepeating("CheckEnabled", 0, 1); //no delay, repeat every 1s
        btn = GetComponent<Button>();
    }

    void CheckEnabled()
    {
        if(SaveGame.instance.lifes > 0)
        {
            btn.interactable = false;
        }
        else
        {
            btn.interactable = true;
        }
    }

}
