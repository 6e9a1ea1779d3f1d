/*
 * Takes a report string, but the Android branch is empty, so a call has no effect.
 */
using UnityEngine;

public class Reports : MonoBehaviour {

	public static void sendReport(string report){
		if (Application.platform == RuntimePlatform.Android) {
		}
	}
}
