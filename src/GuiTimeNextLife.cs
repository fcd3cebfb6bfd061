/*
 * Writes the next-life countdown as minutes and seconds into the Text on the same object once a
 * second, or MAX when lives are full.
 */
using UnityEngine;
using UnityEngine.UI;

public class GuiTimeNextLife : MonoBehaviour {

	private Text textTimeToNewLife;
	private SaveGame sg;

	void Awake() {
		textTimeToNewLife = GetComponent<Text> ();
	}

	void Start() {
		sg = SaveGame.instance;
		InvokeRepeating ("UpdateGui", 0f, 1f);
	}

	void UpdateGui() {
		string m = Mathf.Floor(sg.timeNewLife / 60).ToString("00");
		string s = Mathf.Floor(sg.timeNewLife % 60).ToString("00");
		textTimeToNewLife.text = m + ":" + s;
		if (sg.lifes >= sg.maxLifes) {
			textTimeToNewLife.text = "MAX";
		}
	}

}
