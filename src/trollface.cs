/*
 * Fades a trollface out and re-places it higher up. fadeout enables its TweenAlpha and records the
 * height given by CatController. When finishedAlpha runs, it destroys the tween and flags a reset.
 * The next Update then builds a fresh, disabled fade tween wired to finishedAlpha, restores full
 * opacity and moves the face to the recorded height at a random x.
 */
using UnityEngine;

public class trollface : MonoBehaviour {

	private TweenRotation tweenRot;
	
	private TweenAlpha tweenAlpha;
	
	private UISprite sprite;

	private bool left, resetAlpha;
	private float lastTrollY;
	private CatController cat;
	
	// Use this for initialization
	void Awake () {
		
		tweenRot = gameObject.GetComponent<TweenRotation>();
		tweenAlpha = gameObject.GetComponent<TweenAlpha> ();
		left = true;
		resetAlpha = false;
		lastTrollY = 0;
		cat = GameObject.Find ("catPlayer").GetComponent<CatController> ();

		sprite = gameObject.GetComponent<UISprite> ();
	}
	
	// Update is called once per frame
	void Update () {
		if (resetAlpha) {
			tweenAlpha = gameObject.AddComponent<TweenAlpha>();
			tweenAlpha.to = 0;
			tweenAlpha.from = 1;
			tweenAlpha.duration = 1;
			EventDelegate finishedAlphaDelegate= new EventDelegate(this, "finishedAlpha");
			tweenAlpha.onFinished.Add(finishedAlphaDelegate);
			//Funktion muss aktiviert, aber pausiert werden
			tweenAlpha.enabled = false;
			sprite.color = new Color(sprite.color.r,sprite.color.g,sprite.color.b,1);
			resetAlpha = false;
			float lastX = 0.0f;
			float lastY = 0.0f;
			//Logik der positionierung im ersten Update / awake
			lastY = lastTrollY;

			// Keeps the face at least 65 pixels inside either screen edge, in panel-centred
			// coordinates.
			lastX = Random.Range (65, Screen.width - 65) - Screen.width / 2;
			transform.localPosition = new Vector3(lastX , lastY, 0);
		}

	}

	public void fadeout(float lastY)
	{
		// Starts the fade. The new height is only applied after the fade finishes.
		tweenAlpha.enabled = true;
		lastTrollY = lastY;
	}

	public void finishedAlpha()
	{
		Destroy(tweenAlpha);
		resetAlpha = true;
	}
}
