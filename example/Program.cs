// The host's part: builds scene2 in code and plays it on the engine's stand-in from typed input.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

public static class Program
{
	/// <summary>
	/// middleTop and topTop are the heights of the top faces of the middle and top platform levels,
	/// the ground level's being 0; view is how far along x from the camera ShowScreen still lists a
	/// collider.
	/// </summary>
	const float middleTop = 3.5f, topTop = 7.0f, view = 20;
	/// <summary>
	/// A word not in this table throws KeyNotFoundException when a line is read, which ends Main.
	/// </summary>
	static readonly Dictionary<string, KeyCode> keyWords = new Dictionary<string, KeyCode> {
		["left"] = KeyCode.LeftArrow, ["right"] = KeyCode.RightArrow, ["up"] = KeyCode.UpArrow, ["escape"] = KeyCode.Escape
	};
	/// <summary>
	/// Prefab names in the order they were made, so ShowLevel counts their clones in that order.
	/// </summary>
	static readonly List<string> prefabs = new List<string> ();
	/// <summary>
	/// BuildScene2 sets this on every build, including a reload started during Engine.Frame, and
	/// Main clears it after the next frame, so ShowLevel reports once per build.
	/// </summary>
	static bool built;

	// The first argument seeds Random; each line is a count of frames and the keys held during them.
	public static void Main (string[] args)
	{
		// Without an argument the seed is 0, so a run repeats its level; a non-numeric argument
		// makes int.Parse throw.
		Random.InitState (args.Length > 0 ? int.Parse (args[0]) : 0);
		// The builder must be registered before Load, because Engine.Load calls scenes[name] to
		// make the scene.
		Engine.scenes["scene2"] = BuildScene2;
		Engine.quit = false;
		Engine.Load ("scene2");
		string line;
		while (!Engine.quit && (line = Console.ReadLine ()) != null) {
			string[] words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0) {
				continue;
			}
			KeyCode[] keys = words.Skip (1).Select (word => keyWords[word]).ToArray ();
			// A count of 0 or less runs no frame, and an Escape frame stops the count early.
			for (int i = int.Parse (words[0]); i > 0 && !Engine.quit; i--) {
				// LevelGenerator.Start makes the level in the first frame after scene2 is built.
				bool generating = built;
				Engine.Frame (keys);
				// The flag is read before the frame, so a reload inside this frame is reported
				// only after the frame that follows it, once the generator's Start has run.
				if (generating) {
					built = false;
					ShowLevel ();
				}
			}
			// One screen is printed per input line, after all of that line's frames.
			ShowScreen ();
		}
		Console.WriteLine (Engine.quit ? "The game quit." : "End of input.");
	}

	public static void BuildScene2 ()
	{
		built = true;
		prefabs.Clear ();
		// The collider's bottom is 0.01 above where PlayerController casts its ray, 1.5 below the pivot.
		GameObject player = Box (new GameObject ("Player"), -20, 1.49f, 1, 2.98f, false);
		player.tag = "Player";
		player.AddComponent<PlayerController> ();
		player.AddComponent<Rigidbody2D> ();
		player.AddComponent<Animator> ();
		new GameObject ("PlayerStatus").AddComponent<PlayerStatus> ();
		new GameObject ("HUD").AddComponent<HUD> ();
		// The icons start shown because Behaviour.enabled defaults to true; only the game-over
		// image is hidden at the start.
		new GameObject ("GameOverText").AddComponent<Image> ().enabled = false;
		new GameObject ("HeartIcon1").AddComponent<Image> ();
		new GameObject ("HeartIcon2").AddComponent<Image> ();
		new GameObject ("HeartIcon3").AddComponent<Image> ();
		new GameObject ("ScoreValueText").AddComponent<Text> ().text = "0";
		Box (new GameObject ("FallTrigger"), -20, -10, 40, 2, true).AddComponent<FallTrigger> ();
		Box (new GameObject ("LevelEnd"), 0, 1.5f, 1, 3, true).AddComponent<LevelEndTrigger> ();
		GameObject camera = new GameObject ("Camera");
		camera.transform.position = new Vector3 (-20, 0, -10);
		camera.AddComponent<CameraFollowPlayer> ().target = player;
		camera.AddComponent<TextureOffset> ();
		camera.AddComponent<Renderer> ();
		LevelGenerator generator = new GameObject ("LevelGenerator").AddComponent<LevelGenerator> ();
		// Each prefab comes from Engine.Prefab, so it stays out of the scene, gets no Start or
		// Update, and appears only through the generator's clones.
		generator.groundPrefab = Platform ("Ground", 0);
		generator.groundCoinPrefab = Coin ("GroundCoin", 0);
		generator.groundHeartPrefab = Heart ("GroundHeart", 0);
		generator.groundMonsterPrefab = Monster ("GroundMonster", 0);
		generator.groundBoxPrefab = Solid ("GroundBox", 0);
		generator.level1Prefab = Platform ("Middle", middleTop);
		generator.level1CoinPrefab = Coin ("MiddleCoin", middleTop);
		generator.level1HeartPrefab = Heart ("MiddleHeart", middleTop);
		generator.level1MonsterPrefab = Monster ("MiddleMonster", middleTop);
		generator.level1BoxPrefab = Solid ("MiddleBox", middleTop);
		generator.level2Prefab = Platform ("Top", topTop);
		generator.level2CoinPrefab = Coin ("TopCoin", topTop);
		generator.level2HeartPrefab = Heart ("TopHeart", topTop);
		generator.level2MonsterPrefab = Monster ("TopMonster", topTop);
		generator.level2BoxPrefab = Solid ("TopBox", topTop);
	}

	static GameObject Box (GameObject target, float x, float y, float width, float height, bool isTrigger)
	{
		target.transform.position = new Vector3 (x, y, 0);
		BoxCollider2D box = target.AddComponent<BoxCollider2D> ();
		box.size = new Vector2 (width, height);
		box.isTrigger = isTrigger;
		return target;
	}

	static GameObject Prefab (string name, float y, float width, bool isTrigger)
	{
		prefabs.Add (name);
		// Every prefab sits at x 0 and is one unit tall, so each helper below picks the centre y
		// that puts its faces where it needs them.
		return Box (Engine.Prefab (name), 0, y, width, 1, isTrigger);
	}

	// A platform's top is at the height of its level; the items stand on it.
	static Transform Platform (string name, float top)
	{
		// A Platform is 10 wide and centred half a unit below its level, so for Middle the centre
		// is 3.0 and the top face is 3.5.
		return Prefab (name, top - 0.5f, 10, false).transform;
	}

	static Transform Solid (string name, float top)
	{
		// A Solid is a 1×1 box centred half a unit above the level, so it rests on the platform.
		return Prefab (name, top + 0.5f, 1, false).transform;
	}

	static Transform Coin (string name, float top)
	{
		// A coin's centre is one unit above the level, at y 1 for the ground; it is a trigger, so
		// bodies pass through it.
		GameObject coin = Prefab (name, top + 1, 1, true);
		coin.AddComponent<CoinAnim> ();
		return coin.AddComponent<CoinTrigger> ().transform;
	}

	static Transform Heart (string name, float top)
	{
		return Prefab (name, top + 1, 1, true).AddComponent<HeartTrigger> ().transform;
	}

	static Transform Monster (string name, float top)
	{
		// The Rigidbody2D lets Engine.Step move the monster and lets its trigger fire against
		// boxes that have no body.
		GameObject monster = Prefab (name, top + 0.5f, 1, true);
		monster.AddComponent<MonsterController> ();
		monster.AddComponent<MonsterTrigger> ();
		return monster.AddComponent<Rigidbody2D> ().transform;
	}

	static void ShowLevel ()
	{
		// Clones are counted by the "(Clone)" suffix Instantiate adds; the prefabs themselves are
		// not in the scene and so are not counted.
		string[] names = Object.FindObjectsOfType<Transform> ().Select (t => t.gameObject.name).ToArray ();
		string counts = string.Join (", ", prefabs.Select (p => p + " " + names.Count (n => n == p + "(Clone)")));
		// The :0 format rounds the LevelEnd x to a whole number.
		Console.WriteLine ($"scene2 built: {counts}; LevelEnd at x {GameObject.Find ("LevelEnd").transform.position.x:0}");
	}

	static void ShowScreen ()
	{
		Transform camera = GameObject.Find ("Camera").transform;
		// The heart count is how many of the three icons are enabled.
		int hearts = new[] { "HeartIcon1", "HeartIcon2", "HeartIcon3" }.Count (icon => GameObject.Find (icon).GetComponent<Image> ().enabled);
		Console.WriteLine ($"time {Time.time:0.00}  score {GameObject.Find ("ScoreValueText").GetComponent<Text> ().text}  hearts {hearts}"
			+ $"  game over {(GameObject.Find ("GameOverText").GetComponent<Image> ().enabled ? "shown" : "hidden")}"
			+ $"  camera x {camera.position.x:0.00}  background offset {camera.GetComponent<Renderer> ().material.GetTextureOffset ("_MainTex").x:0.000}");
		foreach (BoxCollider2D box in Object.FindObjectsOfType<BoxCollider2D> ()) {
			Transform t = box.transform;
			// Colliders more than 20 from the camera's x are skipped, which keeps the listing to
			// what is near the view.
			if (Math.Abs (t.position.x - camera.position.x) > view) {
				continue;
			}
			string shown = $"  {t.gameObject.name} ({t.position.x:0.00}, {t.position.y:0.00})";
			if (t.GetComponent<PlayerController> () != null) {
				// A negative localScale.x means the player is mirrored to face left.
				shown += $" facing {(t.localScale.x < 0 ? "left" : "right")}, animation state {t.GetComponent<Animator> ().GetInteger ("PlayerAnimState")}";
			}
			if (t.GetComponent<CoinAnim> () != null) {
				// The % 360 folds an angle that keeps growing back within one turn, so 725 is
				// shown as 5.
				shown += $" rotation {t.eulerAngles.y % 360:0}";
			}
			Console.WriteLine (shown);
		}
	}
}
