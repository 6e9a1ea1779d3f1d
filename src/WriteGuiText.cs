using UnityEngine;

public class WriteGuiText : MonoBehaviour {

	public Vector3 myNormalSize;
	public float normalCameraSize;
	public bool engl;
	public GameObject posCenterLine;

	public string stringToWrite;
	private string str1;
	private string str2;

	public float waitTime;
	private int count;

	public GameObject aim;
	// Подготовка и распределение текста по ячейкам
	private void Start () {

		if (stringToWrite.Length < 15) {
			str1 = stringToWrite;
			count = 1;
		} else {
			count = 2;
			string[] words = stringToWrite.Split(' ');
			string tmp = string.Empty;
			int secondLineStart = 0;
			if (words.Length > 1) {
				foreach (string word in words){
					// secondLineStart holds tmp's length before each word is tried, so after the break
					// it is where the first word that didn't fit starts. For "hello there my friend",
					// secondLineStart = 12 and str2 = "my friend".
					secondLineStart = tmp.Length;
					if (tmp.Length + word.Length +1 < 15 ) {
						tmp = tmp + word + " ";
					}else{
						break;
					}
				}
			}

			str1 = tmp;
			str2 = stringToWrite.Substring(secondLineStart, stringToWrite.Length -secondLineStart);
		}

		// The tween target is set from the camera zoom at start, so it ends at the same size that
		// Update sets later.
		float scal = Camera.mainCamera.orthographicSize / normalCameraSize;
		gameObject.GetComponent<TweenScale>().to = myNormalSize * scal;
	}

	// Изменение размера шрифта и коррекция позиции сообщения в зависимости от размера шрифта
	void Update () {
		if (waitTime <0) {
			float scal = Camera.mainCamera.orthographicSize / normalCameraSize;
			if (lastSz!= scal) {
				transform.localScale =  myNormalSize * scal;
			}
			lastSz = scal;
		}

		waitTime -= Time.deltaTime;

		transform.position = aim.transform.position + new Vector3(transform.localScale.x *0.2f ,transform.localScale.y*0.2f, -0.5f);
	}
	private float lastSz;

	// Рисование сообщения
	private void OnGUI () {
		if (waitTime < 0) {
			GUIStyle nStyle = new GUIStyle();
			// Sizes follow an 854-pixel reference width. At 1708 pixels wide, the font size is 30.
			nStyle.fontSize = (int)(15f * Screen.width / 854f);
			float symWidth = (int)(7.5f * Screen.width / 854f);

			if (Data.language != "russian") {
				symWidth = (int)(6.5f * Screen.width / 854f);
			}
			if (count == 1) {
				Vector3 scr = Camera.mainCamera.WorldToScreenPoint(posCenterLine.transform.position) + new Vector3(-str1.Length/2*symWidth,(int)(16f * Screen.width / 854f),0);
				// GUI coordinates start at the top of the screen and screen points start at the
				// bottom, so y is flipped.
				GUI.Label(new Rect(scr.x, (Screen.height - scr.y), 100, 40), str1, nStyle);
			}
			if (count == 2) {
				Vector3 scr = Camera.mainCamera.WorldToScreenPoint(posCenterLine.transform.position) + new Vector3(-str1.Length/2*symWidth,(int)(24f * Screen.width / 854f),0);
				GUI.Label(new Rect(scr.x, (Screen.height - scr.y), 100, 40), str1, nStyle);
				scr = Camera.mainCamera.WorldToScreenPoint(posCenterLine.transform.position) + new Vector3(-str2.Length/2*symWidth,(int)(8f * Screen.width / 854f),0);
				GUI.Label(new Rect(scr.x, (Screen.height - scr.y), 100, 40), str2, nStyle);
			}
		}
	}
}
