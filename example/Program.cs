/*
 * Runs the game without a screen: Main builds level 0 from Scene, keeps a ball prefab under
 * "Basketball", runs a first frame, then passes each argument to Play and prints its report. Play
 * presses a button, idles, or swipes and waits out the throw, then reads the score text and the
 * active marker objects.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

// The engine's part: builds the scene, plays the arguments and prints what the screen shows.
public static class Program {
	public static void Main (string[] args) {
		Application.levels = new Action[] { Scene };
		// Register pulls this ball back out of the live objects, so it serves only as the prefab
		// while Scene builds the ball in play.
		Resources.Register ("Basketball", Ball ());
		Application.LoadLevel (0);
		Engine.Frame ();
		foreach (var arg in args)
			Console.WriteLine (arg + ": " + Play (arg));
	}

	static GameObject Ball () {
		var ball = Box ("Basketball", null, 0f, -3.7f, .5f, .5f).gameObject;
		ball.tag = "Player";
		ball.AddComponent<PlayerMovement> ();
		ball.AddComponent<Rigidbody2D> ().gravityScale = 0f;
		ball.AddComponent<Renderer> ().sortingOrder = 1;
		return ball;
	}

	static Collider2D Box (string name, Transform parent, float x, float y, float width, float height) {
		var box = new GameObject (name).AddComponent<Collider2D> ();
		box.transform.parent = parent;
		box.transform.localPosition = new Vector3 (x, y, 0f);
		box.size = new Vector2 (width, height);
		return box;
	}

	static void Scene () {
		Ball ();
		var hoop = new GameObject ("Hoop").AddComponent<NetMovementScript> ().transform;
		hoop.position = new Vector3 (0f, 3f, 0f);
		// Offsets are local, so the net follows the hoop; rims at x ±0.6 leave a gap wide enough
		// for the 0.5-wide ball.
		var net = Box ("BasketballRedNet", hoop, 0f, -.3f, .8f, .2f);
		net.isTrigger = true;
		net.gameObject.AddComponent<NetCode> ().plusOne = new GameObject ("PlusOne") { activeSelf = false };
		Box ("Rim", hoop, -.6f, 0f, .2f, .2f);
		Box ("Rim", hoop, .6f, 0f, .2f, .2f);
		var game = new GameObject ("GameManager").AddComponent<GameManagerScript> ();
		game.gameOverPanel = new GameObject ("GameOverPanel") { activeSelf = false };
		game.perfectTxt = new GameObject ("PerfectText") { activeSelf = false };
		game.HintText = new GameObject ("HintText");
		game.scoreTxt = new GameObject ("ScoreText").AddComponent<Text> ();
		game.bestTxt = new GameObject ("BestText").AddComponent<Text> ();
		game.gameObject.AddComponent<UIFuncs> ();
	}

	public static string Play (string arg) {
		var ui = GameObject.Find ("GameManager").GetComponent<UIFuncs> ();
		// Any word other than these must parse as a float swipe length, or this throws.
		if (arg == "restart")
			ui.Restart ();
		else if (arg == "rate")
			ui.RateUS ();
		else if (arg == "more")
			ui.MoreGames ();
		else if (arg.StartsWith ("wait:"))
			for (int i = int.Parse (arg.Substring (5)); i > 0; i--)
				Engine.Frame ();
		else {
			// Frames run until this ball is gone and either the game is over or a new ball is
			// active, at most 500 of them.
			var ball = GameObject.Find ("Basketball");
			Swipe (float.Parse (arg));
			// Until the next ball, if the game goes on, is in play.
			for (int i = 0; i < 500 && (ball || !GameManagerScript.gameover && !GameObject.Find ("Basketball")); i++)
				Engine.Frame ();
		}
		// This extra frame means even "wait:0" advances the game once before the screen is read.
		Engine.Frame ();
		var shown = GameObject.Find ("ScoreText").GetComponent<Text> ().text;
		foreach (var name in new[] { "PlusOne", "PerfectText", "HintText", "GameOverPanel" })
			if (GameObject.Find (name))
				shown += ", " + name;
		return GameObject.Find ("GameOverPanel") ? shown + ", " + GameObject.Find ("BestText").GetComponent<Text> ().text : shown;
	}

	public static void Swipe (float pixels) {
		foreach (var phase in new[] { TouchPhase.Began, TouchPhase.Moved, TouchPhase.Ended }) {
			// Moving from y 0 to y = pixels makes the argument the swipe's upward length, with one
			// frame per phase.
			Input.touches = new[] { new Touch { phase = phase, position = new Vector2 (0f, phase == TouchPhase.Began ? 0f : pixels) } };
			Engine.Frame ();
		}
		Input.touches = new Touch[0];
	}
}
