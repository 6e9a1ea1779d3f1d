using UnityEngine;

/// <summary>
/// Sells coin packs chosen by payIndex: 0, 1 and 2 stand for 10, 50 and 150 coins. On Android it
/// starts a store purchase; elsewhere it adds the coins directly and refreshes the score display.
/// Any other index does nothing.
/// </summary>
public class shop : MonoBehaviour {
	public int payIndex;
	public static int currentIndex;
	public ShowScore showScore;
	public static ShowScore lastShowScore;
	public static bool oneStar;
	// Use this for initialization
	void Start () {
		// oneStar is static, so the payment setup runs at most once per session, however many shop
		// instances start.
		if(!oneStar){
			oneStar = true;
			Debug.Log("init----------------------------------------------");
			if(!GPaymnetManagerExample.isInited){
				GPaymnetManagerExample.init();
			}
		}
	}
	public void buy (){
		if(Application.platform == RuntimePlatform.Android){
			// The chosen pack and score display are kept in static fields, where code outside this
			// instance can read them.
			currentIndex = payIndex;
			lastShowScore = showScore;
			// If payments are not ready yet, the tap does nothing.
			if(GPaymnetManagerExample.isInited){
				if(currentIndex==0){
					Singletone<AndroidInAppPurchaseManager>.instance.purchase("10_coins");
				}
				if(currentIndex==1){
					Singletone<AndroidInAppPurchaseManager>.instance.purchase("50_coins");
				}
				if(currentIndex==2){
					Singletone<AndroidInAppPurchaseManager>.instance.purchase("150_coins");
				}
				
			}
		}else{
			currentIndex = payIndex;
			lastShowScore = showScore;
			
			if(currentIndex==0){
				CheckSettings.addMoney(10);
			}
			if(currentIndex==1){
				CheckSettings.addMoney(50);
			}
			if(currentIndex==2){
				CheckSettings.addMoney(150);
			}
			lastShowScore.checkScore();
		}
	}
	// Update is called once per frame
	void Update () {
	}
}
