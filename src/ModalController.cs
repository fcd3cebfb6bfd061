/*
 * Shows or hides the modal object; only on showing with Animate set and an Animator on Content
 * does it fire "show" and play the opening sound.
 */
using UnityEngine;
using UnityEngine.UI;

public class ModalController : MonoBehaviour {

	public Image Background;
	public GameObject Content;

	public bool Animate;

	public void SetActive(bool active) {
		gameObject.SetActive (active);

		Animator anim = Content.GetComponent<Animator> ();
		if (Animate && anim != null && active) {
			anim.SetTrigger ("show");
			GoofyJukebox.instance.Play (GoofyJukebox.instance.layoutabrindo);
		}
	}

}
