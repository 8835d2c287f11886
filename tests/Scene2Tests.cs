using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

public class Scene2Tests
{
	static GameObject Player => GameObject.Find ("Player");

	static void Play (int seed = 1)
	{
		// Seeding first makes the level layout repeat for a given seed.
		Random.InitState (seed);
		Engine.scenes["scene2"] = Program.BuildScene2;
		Engine.quit = false;
		Engine.Load ("scene2");
		// Two frames are needed because the generator's Start makes clones that the first frame's
		// Start pass has already walked past, so the clones start only in the second frame.
		Frames (2);
	}

	static void Frames (int count, params KeyCode[] keys)
	{
		for (int i = 0; i < count; i++) {
			Engine.Frame (keys);
		}
	}

	static List<Transform> Clones (string name) => Object.FindObjectsOfType<Transform> ().Where (t => t.gameObject.name == name + "(Clone)").ToList ();
	static HashSet<float> Xs (string name) => Clones (name).Select (t => t.position.x).ToHashSet ();
	/// <summary>
	/// A destroyed object drops out of Engine.objects, so its Transform is no longer found.
	/// </summary>
	static bool Gone (Transform t) => !Object.FindObjectsOfType<Transform> ().Contains (t);

	static int Hearts => new[] { "HeartIcon1", "HeartIcon2", "HeartIcon3" }.Count (icon => GameObject.Find (icon).GetComponent<Image> ().enabled);
	static bool GameOverShown => GameObject.Find ("GameOverText").GetComponent<Image> ().enabled;
	static string Score => GameObject.Find ("ScoreValueText").GetComponent<Text> ().text;

	static void MoveTo (Transform target, float x, float y) => target.position = new Vector3 (x, y, 0);

	[Fact]
	public void TheLevelKeepsItsRules ()
	{
		for (int seed = 1; seed <= 20; seed++) {
			Play (seed);
			Assert.Equal (510, GameObject.Find ("LevelEnd").transform.position.x);
			HashSet<float> ground = Xs ("Ground"), middle = Xs ("Middle"), top = Xs ("Top");
			for (int k = 0; k < 50; k++) {
				// For every k, one of x = 10k, 10k−10 and 10k−20 must hold ground, so no gap is
				// three or more 10-wide slots long; for k = 5 that means ground at 50, 40 or 30.
				Assert.True (ground.Contains (k * 10) || ground.Contains (k * 10 - 10) || ground.Contains (k * 10 - 20));
			}
			// Assert.Subset(superset, subset): every middle platform stands over ground, and every
			// top platform stands over a middle one.
			Assert.Subset (ground, middle);
			Assert.Subset (middle, top);
			foreach (string level in new[] { "Ground", "Middle", "Top" }) {
				// On each level, a coin and a heart never share an x.
				Assert.Empty (Xs (level + "Coin").Intersect (Xs (level + "Heart")));
			}
		}
	}

	[Fact]
	public void RunningMovesAndTurnsThePlayer ()
	{
		Play ();
		Transform player = Player.transform;
		Animator animator = Player.GetComponent<Animator> ();
		Frames (20, KeyCode.RightArrow);
		Assert.True (player.position.x > -20);
		Assert.True (player.localScale.x > 0);
		Assert.Equal (1, animator.GetInteger ("PlayerAnimState"));
		float x = player.position.x;
		Frames (20, KeyCode.LeftArrow);
		Assert.True (player.position.x < x);
		Assert.True (player.localScale.x < 0);
		Assert.Equal (1, animator.GetInteger ("PlayerAnimState"));
		Frames (1);
		// A single frame with no keys brings the animation state back to idle, 0.
		Assert.Equal (0, animator.GetInteger ("PlayerAnimState"));
	}

	[Fact]
	public void JumpingRisesAndLandsAndUpAddsNothingInTheAir ()
	{
		Play ();
		Transform player = Player.transform;
		Frames (1, KeyCode.UpArrow);
		float[] heights = Enumerable.Range (0, 40).Select (i => { Frames (1); return player.position.y; }).ToArray ();
		Assert.Equal (1.49f, heights.Last (), 3);
		Play ();
		Frames (1, KeyCode.UpArrow);
		Frames (10, KeyCode.UpArrow);
		// Holding Up for ten more frames gives the same height as the free jump after ten frames,
		// so Up adds nothing once the player is in the air.
		Assert.Equal (heights[9], Player.transform.position.y, 4);

		Transform middle = Clones ("Middle")[0];
		// The player stands under a middle platform; Engine.Step stops only downward motion, so
		// the jump passes up through it and lands on its top at 3.5 + 1.49.
		MoveTo (Player.transform, middle.position.x, 1.49f);
		Frames (1);
		Frames (1, KeyCode.UpArrow);
		Frames (40);
		Assert.Equal (3.5f + 1.49f, Player.transform.position.y, 3);
	}

	[Fact]
	public void TheCameraFollowsThePlayersXAndTheBackgroundScrolls ()
	{
		Play ();
		Transform camera = GameObject.Find ("Camera").transform;
		camera.position = new Vector3 (0, 2, -10);
		Frames (1);
		// The camera moves 2 per second toward the player: from x 0 toward −20 over 0.02 s, that
		// is 0 + (−20)·2·0.02 = −0.8, while its y stays at 2.
		Assert.Equal (0 + (-20 - 0) * 2.0f * 0.02f, camera.position.x, 4);
		Assert.Equal (2, camera.position.y);
		// The background offset is 0.01 of the camera x, here −0.008.
		Assert.Equal (camera.position.x * 0.01f, camera.GetComponent<Renderer> ().material.GetTextureOffset ("_MainTex").x, 5);
	}

	[Fact]
	public void ACoinBobsAndTurns ()
	{
		Play ();
		Transform coin = Clones ("GroundCoin")[0];
		float center = 1, turned = coin.eulerAngles.y;
		// Over 50 frames, one second, the coin bobs ±0.5 around y 1 and turns one full 360° turn.
		float[] offsets = Enumerable.Range (0, 50).Select (i => { Frames (1); return coin.position.y - center; }).ToArray ();
		Assert.Equal (0.5f, offsets.Max (), 2);
		Assert.Equal (-0.5f, offsets.Min (), 2);
		Assert.Equal (360, coin.eulerAngles.y - turned, 1);
	}

	[Fact]
	public void ACoinScoresTenAndGoes ()
	{
		Play ();
		Transform coin = Clones ("GroundCoin")[0];
		MoveTo (Player.transform, coin.position.x, 1.49f);
		Frames (1);
		Assert.Equal ("10", Score);
		Assert.True (Gone (coin));
	}

	[Fact]
	public void AHeartStaysAtFullLifeAndBringsALostOneBack ()
	{
		Play ();
		Transform heart = Clones ("GroundHeart").Concat (Clones ("MiddleHeart")).First ();
		// At full life the heart must stay, since it cannot give a fourth heart.
		MoveTo (Player.transform, heart.position.x, heart.position.y);
		Frames (1);
		Assert.False (Gone (heart));
		Assert.Equal (3, Hearts);
		// A monster moved onto the player costs one heart.
		MoveTo (Clones ("GroundMonster")[0], heart.position.x, heart.position.y);
		Frames (1);
		Assert.Equal (2, Hearts);
		// The player is moved away and back because Engine.Enter fires only when a pair begins to
		// overlap, not while it keeps overlapping.
		MoveTo (Player.transform, heart.position.x, heart.position.y + 50);
		Frames (1);
		MoveTo (Player.transform, heart.position.x, heart.position.y);
		Frames (1);
		Assert.Equal (3, Hearts);
		Assert.True (Gone (heart));
	}

	[Fact]
	public void AMonsterChasesANearPlayerAndItsTouchCostsAHeart ()
	{
		Play ();
		Transform monster = Clones ("GroundMonster")[0];
		float x = monster.position.x;
		// The monster stays put with the player 25 away and moves once the player is 15 away, so
		// its chase range lies between those distances.
		MoveTo (Player.transform, x + 25, 1.49f);
		Frames (10);
		Assert.Equal (x, monster.position.x);
		MoveTo (Player.transform, x + 15, 1.49f);
		Frames (10);
		Assert.True (monster.position.x > x);

		Transform player = Player.transform;
		// Each touch costs one heart and destroys that monster; after three touches the count is 0
		// but the game is not over yet.
		for (int lives = 2; lives >= 0; lives--) {
			Transform next = Clones ("GroundMonster")[0];
			MoveTo (player, next.position.x, next.position.y);
			Frames (1);
			Assert.Equal (lives, Hearts);
			Assert.True (Gone (next));
		}
		Assert.False (GameOverShown);
		Transform last = Clones ("GroundMonster")[0], heart = Clones ("GroundHeart").Concat (Clones ("MiddleHeart")).First ();
		MoveTo (player, last.position.x, last.position.y);
		Frames (1);
		Assert.True (GameOverShown);
		MoveTo (player, heart.position.x, heart.position.y);
		// After 150 frames, three seconds, the scene has been loaded again, so Player is a new
		// object.
		Frames (150);
		Assert.NotSame (player, Player.transform);
	}

	[Fact]
	public void AFallIntoAGapEndsTheGameAndScene2StartsAgain ()
	{
		Play ();
		HashSet<float> ground = Xs ("Ground");
		int gap = Enumerable.Range (0, 50).First (k => !ground.Contains (k * 10));
		GameObject player = Player;
		MoveTo (player.transform, gap * 10, 1.49f);
		// The player falls from the gap until FallTrigger shows game over, in at most 50 frames.
		for (int i = 0; i < 50 && !GameOverShown; i++) {
			Frames (1);
		}
		Assert.True (GameOverShown);
		// The reload comes between 145 and 155 frames after game over, and it brings back full
		// hearts, a score of 0 and a hidden game-over text.
		Frames (145);
		Assert.Same (player, Player);
		Frames (10);
		Assert.NotSame (player, Player);
		Assert.Equal (3, Hearts);
		Assert.Equal ("0", Score);
		Assert.False (GameOverShown);
	}

	[Fact]
	public void ReachingTheLevelEndStartsScene2Again ()
	{
		Play ();
		GameObject player = Player;
		// x 505 is five units short of LevelEnd at 510, which running right covers within 30
		// frames.
		MoveTo (player.transform, 505, 1.49f);
		Frames (30, KeyCode.RightArrow);
		Assert.NotSame (player, Player);
	}

	[Fact]
	public void EscapeQuits ()
	{
		Play ();
		Frames (1, KeyCode.Escape);
		Assert.True (Engine.quit);
	}

	[Fact]
	public void TheExamplePlaysTypedInput ()
	{
		StringWriter output = new StringWriter ();
		Console.SetOut (output);
		// The escape line quits the game, so the last line is never read.
		Console.SetIn (new StringReader ("20 right\n1 escape\n5 right\n"));
		Program.Main (new[] { "7" });
		string[] lines = output.ToString ().Split ('\n');
		// The first output line is ShowLevel's report, and Ground comes first because its prefab
		// was registered first.
		Assert.StartsWith ("scene2 built: Ground ", lines[0]);
		Assert.Contains (lines, line => line.StartsWith ("  Player (") && line.Contains ("facing right, animation state 1"));
		Assert.EndsWith ("The game quit.", output.ToString ().Trim ());
	}
}
