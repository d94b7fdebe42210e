/*
 * Moves a cat sprite that jumps upward from trollface to trollface using NGUI tweens. Awake stacks
 * the trollfaces upward at a fixed spacing and scatters the stars. launchCat then tweens the cat
 * up to y 0, and from there the camera follows it in LateUpdate. Every frame, Update steers the
 * cat toward the mouse x and moves stars that have drifted off screen. A trollface hit while not
 * jumping starts a new upward jump tween, and jumpFinished turns it into a fall toward the death
 * zone; the jump, colliderEnter and catFall flags carry these requests from the trigger callback
 * to Update.
 */
using UnityEngine;

public class CatController : MonoBehaviour {
	//Catlauncher
	private UISprite sprite;
	private TweenPosition tweenPos;
	private bool launch;
	private bool jump;
	//References
	public UIPanel viewPanel;
	public Transform catCam;
	private bool updateCam;
	//References
	public Transform deathZone;
	public Transform fallZone;
	//FallingObjects - Trollfaces
	public Transform[] trollfaces;
	//Stars
	public Transform[] stars;
	public Transform anchor;
	public int yAbstandTrollFaces, xAbstandTrollFaces, maxDistance;
	private float lastMouseX;
	/// <summary>
	/// Height of the topmost trollface slot; each hit raises it by yAbstandTrollFaces and passes
	/// the new height to the trollface that was hit.
	/// </summary>
	private float lastTrollY;
	//References
	public PlayPointAnim points;

	private bool colliderEnter;
	private bool catFall;

	// Use this for initialization
	void Awake () {
		sprite = GetComponent<UISprite> ();
		launch = false;
		tweenPos = GetComponent<TweenPosition> ();
		jump = false;
		updateCam = false;
		colliderEnter = false;

		trollfaces [0].gameObject.SetActive (true);
		// With int arguments Random.Range excludes the maximum, so on an 800-pixel-wide screen x
		// is 65..734 minus 400, i.e. -335..334 around the panel centre.
		trollfaces [0].localPosition = new Vector3 (Random.Range (65, Screen.width - 65) - Screen.width / 2, -180, 0);
		var lastX = 0.0f;
		var lastY = 0.0f;
		for(int i = 1; i < trollfaces.Length; i++)
		{
			trollfaces[i].gameObject.SetActive(true);
			// Each face sits yAbstandTrollFaces above the previous one; with a spacing of 150 they
			// land at -180, -30, 120 and so on.
			lastY = trollfaces[i-1].localPosition.y + yAbstandTrollFaces;
			lastX = Random.Range (129,Screen.width - 129) - Screen.width / 2;

			trollfaces [i].localPosition = new Vector3 (lastX, lastY, 0);
		}
		lastTrollY = trollfaces[trollfaces.Length-1].localPosition.y;

		for (int ii = 1; ii < stars.Length; ii++) {
			stars[ii].gameObject.SetActive(true);
			// Stars from index 1 on are placed within half a screen height above or below the cat;
			// element 0 is left where it is.
			lastY = transform.localPosition.y + Random.Range(-(Screen.height/2),Screen.height/2);
			lastX = Random.Range (65,Screen.width -65) - Screen.width / 2;
			stars[ii].localPosition = new Vector3 (lastX, lastY, 0);
		}
	}


	// Update is called once per frame
	void Update () {
		// OnTriggerEnter destroyed the running tween and set this flag; the new tween lifts the
		// cat by twice the sprite height and calls jumpFinished when it ends.
		if (colliderEnter) {
			tweenPos = gameObject.AddComponent<TweenPosition>();
			tweenPos.to = new Vector3(transform.localPosition.x,transform.localPosition.y+sprite.height*2,transform.localPosition.z);
			tweenPos.from = transform.localPosition;
			tweenPos.duration = 0.7f;
			EventDelegate jumpDelegate = new EventDelegate(this, "jumpFinished");
			tweenPos.onFinished.Add(jumpDelegate);
			tweenPos.Play();
			colliderEnter = false;
			jump = true;
		}

		//Position der Katze anpassen
		if (Input.mousePosition.x < transform.localPosition.x + Screen.width / 2) {
			if(transform.localPosition.x + Screen.width / 2 - 10 >= 0)
			{
				transform.localPosition = new Vector3(transform.localPosition.x-10,transform.localPosition.y,transform.localPosition.z);
				// The tween endpoints shift by the same step, so a running tween keeps the new x
				// instead of pulling the cat back.
				tweenPos.from = new Vector3(tweenPos.from.x-10,tweenPos.from.y,tweenPos.from.z);
				tweenPos.to = new Vector3(tweenPos.to.x-10,tweenPos.to.y,tweenPos.to.z);
			}
			// The cat only turns to face left when the mouse moved more than 5 pixels since the
			// last frame.
			if(Mathf.Abs(lastMouseX - Input.mousePosition.x) > 5)
			{
				//Scale ändern
				transform.localScale = new Vector3(-Mathf.Abs(transform.localScale.x),transform.localScale.y,transform.localScale.z);
			}

		}
		if (Input.mousePosition.x > transform.localPosition.x + Screen.width / 2) {
			if(transform.localPosition.x + Screen.width / 2 + 10 < Screen.width)
			{
				transform.localPosition = new Vector3(transform.localPosition.x+10,transform.localPosition.y,transform.localPosition.z);
				tweenPos.from = new Vector3(tweenPos.from.x+10,tweenPos.from.y,tweenPos.from.z);
				tweenPos.to = new Vector3(tweenPos.to.x+10,tweenPos.to.y,tweenPos.to.z);
			}
			if(Mathf.Abs(lastMouseX - Input.mousePosition.x) > 5)
			{
				//Scale ändern
				transform.localScale = new Vector3(Mathf.Abs(transform.localScale.x),transform.localScale.y,transform.localScale.z);
			}
		}


		if (launch) {
			// Camera following starts once the launched cat reaches y 0.
			if(transform.localPosition.y >= 0)
			{
				updateCam = true;
				catCam.localPosition = new Vector3(catCam.localPosition.x, 0,catCam.localPosition.z);


			}
		}
		lastMouseX = Input.mousePosition.x;

		for (int i = 1; i < stars.Length; i++) {
			// A star more than half a screen height from the cat is moved to a random x and a
			// height within two screen heights of the cat.
			if(Mathf.Abs(stars[i].localPosition.y-transform.localPosition.y)>Screen.height/2)
			{
				stars[i].localPosition = new Vector3 (Random.Range (16,Screen.width -16) - Screen.width / 2, 
					                                transform.localPosition.y + Random.Range(-Screen.height*2,Screen.height*2), 0);
			}
		}

		// Set by a DeathZone hit; the cat then drops to the fall zone's height over 0.7 seconds.
		if (catFall) {
			tweenPos = gameObject.AddComponent<TweenPosition>();
			tweenPos.to = new Vector3(transform.localPosition.x,fallZone.localPosition.y,transform.localPosition.z);
			tweenPos.from = transform.localPosition;
			tweenPos.duration = 0.7f;
			EventDelegate jumpDelegate = new EventDelegate(this, "jumpFinished");
			tweenPos.onFinished.Add(jumpDelegate);
			tweenPos.Play();
			catFall = false;
		}

	}

	void LateUpdate()

	{
		// LateUpdate runs after every Update, so the camera uses this frame's final cat height.
		if (updateCam) {
			catCam.localPosition = new Vector3 (catCam.localPosition.x, transform.localPosition.y, catCam.localPosition.z);
		}

	}


	/// <summary>
	/// Starts the cat.
	/// </summary>
	public void launchCat()
	{
		// Reuses the tween found in Awake, enabling it to rise from the current position to y 0.
		tweenPos.from = transform.localPosition;
		tweenPos.to = new Vector3 (transform.localPosition.x, 0,transform.localPosition.z);
		tweenPos.duration=0.7f;
		tweenPos.enabled = true;
		jump = true;
		launch = true;
	}

	public void jumpFinished()
	{
		// Turns the finished jump into a fall. Toggle reverses the tween, so it runs from the
		// current position down to 30 below the death zone, at the jump's speed. With a sprite
		// height of 50 (a 100-unit jump) and a 300-unit drop, the duration is 0.7 * 300 / 100 =
		// 2.1 seconds.
		if (jump) 
		{
			tweenPos.from = new Vector3 (transform.localPosition.x, deathZone.localPosition.y-30,transform.localPosition.z);
			tweenPos.to = transform.localPosition;
			tweenPos.duration = 0.7f * Mathf.Abs(deathZone.localPosition.y-30-transform.localPosition.y)/(sprite.height*2);
			tweenPos.Toggle();
			jump = false;
		}

	}

	//Register Collisions ( Trollfaces and Catboundaries )
	void OnTriggerEnter(Collider col)
	{
		// A trollface only counts while the cat is not already jumping and no jump is pending.
		if (col.name.Contains("trollface") && !jump && !colliderEnter) {

			Destroy( tweenPos );
			colliderEnter = true;
			GameObject trollObj  =GameObject.Find(col.name);
			trollface trollScript  =trollObj.GetComponent<trollface>();

			lastTrollY+=yAbstandTrollFaces;
			trollScript.fadeout(lastTrollY);
			points.playPointAnim(col.transform.localPosition);
			jump = true;
		}
		// Stops camera following and asks Update to drop the cat.
		if (col.name == "DeathZone" && !jump) {
			updateCam = false;
			catFall = true;
			Destroy( tweenPos );
		}
		if (col.name == "FallZone" && !jump) {
			Destroy( tweenPos );
		}
	}


}
