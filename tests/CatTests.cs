using UnityEngine;
using Xunit;

// The scene is static state.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

public class CatTests
{
	// The scene as the start loads it, with the pointer over the cat.
	static CatController Load ()
	{
		var cat = Game.LoadScene ();
		Pointer (240);
		return cat;
	}

	// Launched with every face moved out of the cat's reach.
	static CatController Launch ()
	{
		var cat = Load ();
		foreach (var face in cat.trollfaces)
			face.localPosition = new Vector3 (1000, face.localPosition.y, 0);
		cat.launchCat ();
		return cat;
	}

	static void Pointer (float x)
	{
		Input.mousePosition = new Vector3 (x, 0, 0);
	}

	static void Run (int frames)
	{
		for (int i = 0; i < frames; i++)
			Engine.Frame (1f / 60);
	}

	static float Alpha (Component component)
	{
		return component.GetComponent<UISprite> ().color.a;
	}

	[Fact]
	public void AwakeLaysOutTheLevel ()
	{
		var cat = Load ();
		var faces = cat.trollfaces;
		Assert.Equal (-180, faces[0].localPosition.y);
		Assert.InRange (faces[0].localPosition.x, -175, 174);
		for (int i = 1; i < faces.Length; i++) {
			Assert.Equal (faces[i - 1].localPosition.y + 150, faces[i].localPosition.y);
			Assert.InRange (faces[i].localPosition.x, -111, 110);
		}
		Assert.Equal (new Vector3 (0, 0, 0), cat.stars[0].localPosition);
		for (int i = 1; i < cat.stars.Length; i++)
			Assert.InRange (cat.stars[i].localPosition.y, -700, 100);
	}

	[Fact]
	public void LaunchRisesToZeroThenFallsTowardTheDeathZone ()
	{
		var cat = Launch ();
		Run (21);
		Assert.Equal (-150, cat.transform.localPosition.y, 0.1f);
		Assert.Equal (0, cat.catCam.localPosition.y);
		Run (21);
		Assert.Equal (0, cat.transform.localPosition.y, 0.1f);
		// 0.7 s per jump height of 200: 430 down in 1.505 s, 0.75 s of it here.
		Run (46);
		Assert.Equal (-430 * 0.75f / 1.505f, cat.transform.localPosition.y, 5f);
		Assert.Equal (cat.transform.localPosition.y, cat.catCam.localPosition.y);
	}

	[Fact]
	public void SteeringMovesTheCatAndItsTweenTowardThePointer ()
	{
		var cat = Launch ();
		Pointer (100);
		Run (3);
		Assert.Equal (-30, cat.transform.localPosition.x);
		Assert.Equal (-1, cat.transform.localScale.x);
		Pointer (-100);
		Run (30);
		Assert.Equal (-240, cat.transform.localPosition.x);
		Pointer (400);
		Run (1);
		Assert.Equal (-230, cat.transform.localPosition.x);
		Assert.Equal (1, cat.transform.localScale.x);
	}

	[Fact]
	public void ACatFallingOntoAFaceBouncesAndTheFaceComesBackOnTop ()
	{
		var cat = Launch ();
		Run (45);
		var face = cat.trollfaces[0];
		face.localPosition = new Vector3 (0, -100, 0);
		float hitY;
		do {
			hitY = cat.transform.localPosition.y;
			Run (1);
		} while (Alpha (face) == 1 && Time.time < 5);
		Assert.InRange (hitY, -35, -30);
		Assert.Equal (-100, cat.points.transform.localPosition.y, 3f);
		Run (42);
		Assert.Equal (hitY + 200, cat.transform.localPosition.y, 0.1f);
		Assert.Equal (0, cat.points.transform.localPosition.y, 0.1f);
		Run (20);
		Assert.Equal (new Vector3 (face.localPosition.x, 420 + 150, 0), face.localPosition);
		Assert.Equal (1, Alpha (face));
		Assert.Equal (0, Alpha (cat.points), 0.02f);
		Assert.Equal (0, Alpha (cat.points.otherNumbers[0]), 0.02f);
		Assert.Equal (0, Alpha (cat.points.otherNumbers[1]), 0.02f);
	}

	[Fact]
	public void ACatThatMissesDropsThroughTheDeathZoneToTheFallZone ()
	{
		var cat = Launch ();
		Run (240);
		Assert.InRange (cat.catCam.localPosition.y, -345, -335);
		Assert.InRange (cat.transform.localPosition.y, -645, -640);
		var fallen = cat.transform.localPosition;
		Run (60);
		Assert.Equal (fallen, cat.transform.localPosition);
	}

	[Fact]
	public void AStarFarFromTheCatIsPlacedAgainNearIt ()
	{
		var cat = Load ();
		cat.stars[1].localPosition = new Vector3 (0, -300 + 1700, 0);
		cat.stars[2].localPosition = new Vector3 (0, -300 + 400, 0);
		Run (1);
		Assert.InRange (cat.stars[1].localPosition.y, -300 - 1600, -300 + 1600);
		Assert.Equal (new Vector3 (0, 100, 0), cat.stars[2].localPosition);
	}

	// The rules that the jobs rest on.

	[Fact]
	public void AFaceTouchedWhileRisingDoesNotCount ()
	{
		var cat = Launch ();
		cat.trollfaces[0].localPosition = new Vector3 (0, -200, 0);
		Run (42);
		Assert.Equal (0, cat.transform.localPosition.y, 0.1f);
		Assert.Equal (1, Alpha (cat.trollfaces[0]));
	}

	[Fact]
	public void TheSpriteFlipsOnlyWhenThePointerMovedMoreThanFivePixels ()
	{
		// The cat's last pointer x starts at 0.
		var cat = Load ();
		Pointer (5);
		Run (1);
		Assert.Equal (-10, cat.transform.localPosition.x);
		Assert.Equal (1, cat.transform.localScale.x);
		Pointer (11);
		Run (1);
		Assert.Equal (-1, cat.transform.localScale.x);
	}
}
