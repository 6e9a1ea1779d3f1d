/*
 * Shows an interstitial ad if one is ready, unless ads are turned off.
 */
using UnityEngine;

public class callAdd : MonoBehaviour {

	public void makeAdd(){
		if(!startScene.noAdd){
			if(HZInterstitialAd.isAvailable(string.Empty)){
				HZInterstitialAd.show(string.Empty);
			}
		}
	}
}
