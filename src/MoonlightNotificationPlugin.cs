/*
 * Static wrappers pass notification requests to native functions and skip the call when running in
 * the macOS Unity editor.
 */
using UnityEngine;
using System.Runtime.InteropServices;

public class MoonlightNotificationPlugin : MonoBehaviour {

    /// <summary>
    /// "__Internal" binds to functions linked statically into the app binary, not loaded from a
    /// separate library.
    /// </summary>
    [DllImport("__Internal")]
	private static extern void _sendNotification(string msg,float time);
    [DllImport("__Internal")]
	private static extern void _clearNotification();
    [DllImport("__Internal")]
	private static extern void _numberNotification(int number);  

    public static void sendNotification(string msg,float time)
    {
		// Only the macOS editor is excluded, so every other platform makes the native call.
		if (Application.platform != RuntimePlatform.OSXEditor)
		{
        	_sendNotification(msg,time);
		}
    }
    public static void clearNotification()
    {
		if (Application.platform != RuntimePlatform.OSXEditor)
		{
        	_clearNotification();
		}
    }
    public static void numberNotification(int number)
    {
		if (Application.platform != RuntimePlatform.OSXEditor)
		{
        	_numberNotification(number);
		}
    }

}
