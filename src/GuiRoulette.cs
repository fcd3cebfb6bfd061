/*
 * Shows the time left until the next roulette spin from SaveGame, once a second, replaced by
 * "SPIN!" at zero or below.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class GuiRoulette : MonoBehaviour {

	public Text textTimeToNewSpin;

	void Start() {
		InvokeRepeating ("CheckTime", 0f, 1f);
		// Fills the label at once, without waiting for the invoked call.
		UpdateGui();
	}

	public void CheckTime() {
		UpdateGui ();
		if (SaveGame.instance.timeNewRoulette <= 0) {
			textTimeToNewSpin.text = "SPIN!";
		}
	}

	private void UpdateGui() {
		var time = TimeSpan.FromSeconds(SaveGame.instance.timeNewRoulette);
		// Hours appear from one hour on, for example 3725 seconds shows "1:02:05".
		if (SaveGame.instance.timeNewRoulette >= 3600) {
			textTimeToNewSpin.text = time.Hours.ToString("#0") + ":" + time.Minutes.ToString("00") + ":" + time.Seconds.ToString("00");
		} else {
			textTimeToNewSpin.text = time.Minutes.ToString("00") + ":" + time.Seconds.ToString("00");
		}
	}


}
