/*
 * Sends a welcome notification at Start, then OnGUI draws three stacked buttons that send text_msg
 * with time, clear notifications, or pass number to the plugin.
 */
using UnityEngine;

public class TestScript : MonoBehaviour {

	public string text_msg = "MoonlightNotificationPlugin, which allows you to use the native notification in Unity";
	public int time = 30;
	public int number = 5;
	// Use this for initialization
	void Start () {
		MoonlightNotificationPlugin.sendNotification("Welcome to the application!", 0);
	}
	
	void OnGUI () {
		// All sizes derive from screen width: at width 900, buttons are 450 by 100 at y 100, 210
		// and 320, the added 10 per row leaving gaps.
		if(GUI.Button(new Rect(Screen.width/4,(Screen.width/9)*1,Screen.width/2,Screen.width/9),"Send Notification"))
		{MoonlightNotificationPlugin.sendNotification(text_msg, time);}
		
		if(GUI.Button(new Rect(Screen.width/4,(Screen.width/9)*2+10,Screen.width/2,Screen.width/9),"Clear Notification"))
		{MoonlightNotificationPlugin.clearNotification();}
		
		if(GUI.Button(new Rect(Screen.width/4,(Screen.width/9)*3+20,Screen.width/2,Screen.width/9),"Select number of notifications"))
		{MoonlightNotificationPlugin.numberNotification(number);}
	}
}
