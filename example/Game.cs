// The host's part that the engine and a start button play in the game: loads the scene as the
// game's scene lays it out, launches the cat and plays it from pointer x positions on standard input.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Game
{
	// Loads the scene afresh; catPlayer is activated last, so that its Awake lays out the level.
	public static CatController LoadScene ()
	{
		Engine.Clear ();
		Screen.width = 480;
		Screen.height = 800;
		var catObj = Create ("catPlayer", -300, false);
		var cat = catObj.AddComponent<CatController> ();
		catObj.AddComponent<UISprite> ().height = 100;
		AddCollider (catObj, 80, 100);
		var tweenPos = catObj.AddComponent<TweenPosition> ();
		tweenPos.enabled = false;
		tweenPos.onFinished.Add (new EventDelegate (cat, "jumpFinished"));

		cat.trollfaces = new Transform[5];
		for (int i = 0; i < cat.trollfaces.Length; i++) {
			var face = Create ("trollface" + i, 0, false);
			face.AddComponent<UISprite> ();
			AddCollider (face, 100, 40);
			face.AddComponent<TweenRotation> ();
			var tweenAlpha = face.AddComponent<TweenAlpha> ();
			tweenAlpha.from = 1;
			tweenAlpha.to = 0;
			tweenAlpha.duration = 1;
			tweenAlpha.enabled = false;
			tweenAlpha.onFinished.Add (new EventDelegate (face.AddComponent<trollface> (), "finishedAlpha"));
			cat.trollfaces[i] = face.transform;
		}
		cat.yAbstandTrollFaces = 150;
		cat.stars = Enumerable.Range (0, 6).Select (i => Create ("star" + i, 0, true).transform).ToArray ();
		cat.deathZone = AddCollider (Create ("DeathZone", -400, true), 2000, 20);
		cat.fallZone = AddCollider (Create ("FallZone", -700, true), 2000, 20);
		cat.catCam = Create ("Camera", 0, true).transform;
		cat.points = AddSprite ("points").gameObject.AddComponent<PlayPointAnim> ();
		cat.points.otherNumbers = new[] { AddSprite ("number1"), AddSprite ("number2") };
		catObj.SetActive (true);
		return cat;
	}

	static GameObject Create (string name, float y, bool active)
	{
		var go = new GameObject (name);
		go.SetActive (active);
		go.transform.localPosition = new Vector3 (0, y, 0);
		return go;
	}

	static Transform AddCollider (GameObject go, float width, float height)
	{
		go.AddComponent<Collider> ().size = new Vector3 (width, height, 0);
		return go.transform;
	}

	static Transform AddSprite (string name)
	{
		var go = Create (name, 0, true);
		go.AddComponent<UISprite> ();
		return go.transform;
	}

	static void Main ()
	{
		CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
		var cat = LoadScene ();
		cat.launchCat ();
		Print (cat);
		string line;
		while ((line = Console.ReadLine ()) != null) {
			// The pointer stays at that x for 0.1 s.
			Input.mousePosition = new Vector3 (float.Parse (line), 0, 0);
			for (int i = 0; i < 6; i++)
				Engine.Frame (1f / 60);
			Print (cat);
		}
	}

	static void Print (CatController cat)
	{
		Console.WriteLine ("t {0:F2} cat {1} facing {2} cam {3:F0} points {4} a {5:F2} faces {6} stars {7}",
			Time.time, Position (cat), Math.Sign (cat.transform.localScale.x), cat.catCam.localPosition.y,
			Position (cat.points), Alpha (cat.points),
			string.Join (" ", cat.trollfaces.Select (face => Position (face) + " a " + Alpha (face).ToString ("F2"))),
			string.Join (" ", cat.stars.Select (Position)));
	}

	static string Position (Component component)
	{
		var position = component.transform.localPosition;
		return string.Format ("({0:F0},{1:F0})", position.x, position.y);
	}

	static float Alpha (Component component)
	{
		return component.GetComponent<UISprite> ().color.a;
	}
}
