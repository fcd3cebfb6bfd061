/*
 * Picks the button sprite by platform, iOS on iPhone players and Android elsewhere, and forwards
 * clicks to the SocialController leaderboard.
 */
using UnityEngine;
using UnityEngine.UI;

public class LeaderboardButton : MonoBehaviour {

	Image btnImage;
	[SerializeField] Sprite iOS;
	[SerializeField] Sprite android;

	void Start() {
		btnImage = GetComponent<Image> ();
		btnImage.sprite = Application.platform == RuntimePlatform.IPhonePlayer ? iOS : android;
	}

	public void ShowLeaderboard() {
		SocialController.instance.ShowLeaderboard ();
	}

}
