/*
 * Shows the life count and the countdown to the next life from SaveGame, refreshed once a second.
 * The plus button plays the button sound when a MusicController is found, then calls any handler
 * assigned to OnButtonPlusClick.
 */
using UnityEngine;
using UnityEngine.UI;

public class GuiLifes : MonoBehaviour {

	public Text textPlayerLifes;
	public Text textTimeToNewLife;

	public delegate void OnButtonPlusClickDelegate();

	public OnButtonPlusClickDelegate OnButtonPlusClick;

	void Start() {
		InvokeRepeating ("UpdateGui", 0f, 1f);
	}

	void UpdateGui() {
		// timeNewLife splits into whole minutes and seconds, for example 125 gives "02:05".
		string m = Mathf.Floor(SaveGame.instance.timeNewLife / 60).ToString("00");
		string s = Mathf.Floor(SaveGame.instance.timeNewLife % 60).ToString("00");
		textTimeToNewLife.text = m + ":" + s;
		if (SaveGame.instance.lifes >= SaveGame.instance.maxLifes) {
			textTimeToNewLife.text = "MAX";
		}	

		textPlayerLifes.text = SaveGame.instance.lifes.ToString ();
	}

	public void OnButtonPlusClickAction() {
		GameObject musicController = GameObject.FindGameObjectWithTag("MusicController");
		if (musicController != null) {
			MusicController ctrl = musicController.GetComponent<MusicController>();
			if (ctrl != null) {
				ctrl.PlayBotao();
			}
		}

		if (OnButtonPlusClick != null) {
			OnButtonPlusClick();
		}
	}

	/// <summary>
	/// After this, clicks only play the sound.
	/// </summary>
	public void ClearDelegates() {
		OnButtonPlusClick = null;
	}

}
