// Stand-in for NGUI, the menus' UI kit: plain holders for sprites, labels, tweens and button
// messages. Only the members the game's scripts and the host call; not NGUI's code.
using UnityEngine;

public class UISprite : MonoBehaviour
{
	public string spriteName;
	public void MakePixelPerfect() { }
}

public class UISlicedSprite : UISprite { }

public class UILabel : MonoBehaviour
{
	public string text;
}

/// <summary>While enabled, the object stands at to (a tween of no length).</summary>
public class TweenPosition : MonoBehaviour
{
	public Vector3 to;
	void Update() { transform.localPosition = to; }
}

public class TweenScale : MonoBehaviour
{
	public Vector3 to;
	public bool forward = true;
	public void Play(bool forward) { this.forward = forward; }
}

/// <summary>A tap on the button sends functionName to target (its own object when none is set).</summary>
public class UIButtonMessage : MonoBehaviour
{
	public GameObject target;
	public string functionName;
	public void Send() { (target != null ? target : gameObject).SendMessage(functionName, gameObject); }
}
