using UnityEngine;


public class iosNotification : MonoBehaviour {

	public string text_msg = "Filled lives, come to play Goofy Monsters!";
	/// <summary>
	/// Delay passed to sendNotification; 3600 gives the hour after launch.
	/// </summary>
	public int time = 3600;
	public int number = 5;
	void Start () {
		// Not scheduled while the player has switched notifications off.
		if (SaveGame.instance.notificationsActive) {
			MoonlightNotificationPlugin.sendNotification(text_msg, time);
		}
	}
}
