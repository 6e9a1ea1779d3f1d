/*
 * Slides a panel between startPosition and endPosition: setting down and timer starts a move
 * toward endPosition (down) or back toward startPosition, and Update steps it in real time so it
 * moves while Time.timeScale is 0. Start can also show the level number with two digit sprites.
 */
using UnityEngine;

public class Menu : MonoBehaviour {
	
	// Use this for initialization
    public Vector3 startPosition;
    public Vector3 endPosition;
    public float time;
    public float timer;
    public bool down;
    Vector3 speed;
    float lastTime;
    public GameObject Number1;
    public GameObject Number2;
    void Start () {

        // Equals (endPosition - startPosition) / time, so time must be above zero; a 300 unit drop
        // with time 0.5 gives 600 units per second.
        speed = (endPosition - startPosition).normalized * Vector3.Distance(startPosition, endPosition) / time;
        
        if (Number1 != null && Number2 != null)
        {
            makeNumbers();
        }
	}

    public void makeNumbers()
    {
        string levelName = LoadMap.LoadLevelName;
        if (levelName == null) { levelName = "1"; }
        if (levelName.Length <= 1)
        {
            if (Number1 != null && Number2 != null)
            {
                // A one-character name shows on Number1 alone, centred between both slots, and
                // Number2 is hidden.
                Number1.GetComponent<UISprite>().spriteName = "06-kn-" + levelName;
                Number1.GetComponent<UISprite>().MakePixelPerfect();
                Number1.transform.localScale = Number1.transform.localScale / 2;
                Number1.transform.localPosition = (Number1.transform.localPosition + Number2.transform.localPosition) / 2;
                Number2.SetActive(false);
            }
        }
        else
        {
            if (Number1 != null && Number2 != null)
            {
                // Two or more characters: Number2 shows the first and Number1 the second, so "12"
                // draws 1 then 2; later characters are not shown.
                Number2.GetComponent<UISprite>().spriteName = "06-kn-" + levelName[0];
                Number2.GetComponent<UISprite>().MakePixelPerfect();
                Number2.transform.localScale = Number2.transform.localScale / 2;
                Number1.GetComponent<UISprite>().spriteName = "06-kn-" + levelName[1];
                Number1.GetComponent<UISprite>().MakePixelPerfect();
                Number1.transform.localScale = Number1.transform.localScale / 2;

            }
        }
    }
	// Update is called once per frame
	void Update () {
        float delta = 0.5f;
        // A gap of 0.05 s or more between frames steps by a fixed 0.5 s instead.
        if (Time.realtimeSinceStartup - lastTime < 0.05f)
        {
            delta = Time.realtimeSinceStartup - lastTime;
        }
        lastTime = Time.realtimeSinceStartup;
	    if (timer > 0)
	    {
	        if (down)
	        {
                transform.localPosition += speed * delta;
	        }
	        else
	        {
                transform.localPosition -= speed * delta;
	        }
	        timer -= delta;
	        if (timer <= 0)
	        {
	            // The last step can overshoot, so the panel is snapped to the exact end.
	            if (down)
	            {
	                transform.localPosition = endPosition;
	            }
	            else
	            { transform.localPosition = startPosition; }
	        }
	    }
	}
}
