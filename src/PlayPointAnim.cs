using UnityEngine;

public class PlayPointAnim : MonoBehaviour {


	public Transform[] otherNumbers;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}


	/// <summary>
	/// Floats this object 100 units above the hit spot and fades it, along with the first two
	/// otherNumbers, over one second; otherNumbers must hold at least two entries.
	/// </summary>
	public void playPointAnim(Vector3 pos){

		// Each call adds new tween components to this object; the last call's are destroyed first.
		Destroy(gameObject.GetComponent<TweenPosition>());
		Destroy(gameObject.GetComponent<TweenAlpha>());
		TweenPosition tweenPos = gameObject.AddComponent<TweenPosition>();
		tweenPos.to = new Vector3(pos.x,pos.y+100,pos.z);
		tweenPos.from = pos;
		tweenPos.duration = 0.7f;

		TweenAlpha tweenAlpha = gameObject.AddComponent<TweenAlpha>();
		tweenAlpha.to = 0f;
		tweenAlpha.from = 1f;
		tweenAlpha.duration = 1f;
		tweenPos.Play();
		tweenAlpha.Play ();

		Destroy(otherNumbers[0].GetComponent<TweenAlpha>());
		tweenAlpha = otherNumbers[0].gameObject.AddComponent<TweenAlpha>();
		tweenAlpha.to = 0f;
		tweenAlpha.from = 1f;
		tweenAlpha.duration = 1f;
		tweenAlpha.Play();
		Destroy(otherNumbers[1].GetComponent<TweenAlpha>());
		tweenAlpha = otherNumbers[1].gameObject.AddComponent<TweenAlpha>();
		tweenAlpha.to = 0f;
		tweenAlpha.from = 1f;
		tweenAlpha.duration = 1f;
		tweenAlpha.Play();
	}
}
