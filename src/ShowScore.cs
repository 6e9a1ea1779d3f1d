/*
 * Shows CheckSettings.setting.money with up to three digit sprites; Start draws it once and buyers
 * call checkScore again after spending.
 */
using UnityEngine;

public class ShowScore : MonoBehaviour {

    public GameObject number1;
    public GameObject number2;
    public GameObject number3;
	// Use this for initialization
	void Start () {

        checkScore();
	}

    public void checkScore()
    {
        int money = CheckSettings.setting.money;

        // Negative amounts and amounts of 1000 or more leave the digits as they were.
        if (money >= 0)
        {
            if (money < 10)
            {
                // Nothing is drawn unless all three sprite objects are assigned.
                if (number1 != null && number2 != null && number3 != null)
                {
                    // One digit uses the middle slot, number2, with the others hidden.
                    number2.GetComponent<UISprite>().spriteName = "06-kn-" + money;
                    // Each digit is set to a fixed 35 by 50 size.
                    number2.transform.localScale = new Vector3(35, 50, 1);
                    number1.SetActive(false);
                    number2.SetActive(true);
                    number3.SetActive(false);
                }
            }
            else
            {
                if(money<100){
                    if (number1 != null && number2 != null && number3 != null)
                    {
                        // Two digits use number2 and number3, so 57 shows 5 and 7 with number1
                        // hidden.
                        number2.GetComponent<UISprite>().spriteName = "06-kn-" + money.ToString()[0];
                        number2.transform.localScale = new Vector3(35, 50, 1);
                        number3.GetComponent<UISprite>().spriteName = "06-kn-" + money.ToString()[1];
                        number3.transform.localScale = new Vector3(35, 50, 1);
                        number1.SetActive(false);
                        number2.SetActive(true);
                        number3.SetActive(true);
                        
                    }
                }
                else
                {
                    if (money < 1000)
                    {
                        if (number1 != null && number2 != null && number3 != null)
                        {
                            // Three digits fill all slots in order, so 305 shows 3, 0 and 5.
                            number1.GetComponent<UISprite>().spriteName = "06-kn-" + money.ToString()[0];
                            number1.transform.localScale = new Vector3(35, 50, 1);
                            number2.GetComponent<UISprite>().spriteName = "06-kn-" + money.ToString()[1];
                            number2.transform.localScale = new Vector3(35, 50, 1);
                            number3.GetComponent<UISprite>().spriteName = "06-kn-" + money.ToString()[2];
                            number3.transform.localScale = new Vector3(35, 50, 1);
                            
                            number1.SetActive(true);
                            number2.SetActive(true);
                            number3.SetActive(true);
                        
                        }
                    }
                }
            }
        }
    }
	// Update is called once per frame
	void Update () {
	
	}
}
