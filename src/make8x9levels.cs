/*
 * Creates 72 numbered level buttons in a 9 by 8 grid on the panel, numbered down each column
 * first.
 */
using UnityEngine;

public class make8x9levels : MonoBehaviour {

    public GameObject button;
    public GameObject panel;

    void Start()
    {
        int number = 1;
        for (int i = 0; i < 9; i++)
        {
            for (int j = 0; j < 8; j++)
            {
                GameObject go = (GameObject)Instantiate(button);
                go.transform.parent = panel.transform;
                // Offsets come from the panel centre; e.g. button 10 (i 1, j 1) sits at x 120 -
                // width/2, y -100 + height/2.
                go.transform.localPosition = new Vector3(i * 80 + 40 - Screen.width/2f, -j * 60 - 40 + Screen.height/2f);
                go.transform.localScale = new Vector3(1, 1, 1);
                go.GetComponentInChildren<UILabel>().text = number.ToString();
                     
                number++;
            }
        }
    }

    void Update()
    {

    }

}
