// Stand-in for the Android toast plug-in: there is no device, so the toast goes to the log.
using UnityEngine;

public static class EtceteraAndroid {
	public static string lastToast;
	public static void showToast(string text, bool useShortDuration) {
		lastToast = text;
		Debug.Log("Toast: " + text);
	}
}
