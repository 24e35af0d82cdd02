/*
 * Runs Program with argument lists and checks its printed reports, then drives frames directly to
 * check throw physics, the ball's respawn, the red net's timing and the hoop's sweep and speed-up.
 * Run zeroes the played count and sets "HS" to 1 before each start, because the game keeps its
 * state in statics.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

// The game keeps its state in statics: one test at a time, from a fresh start.
public class GameTests {
	static GameObject Ball => GameObject.Find ("Basketball");

	/// <summary>
	/// Output is captured before Main, so the reports and anything the game prints land in the
	/// returned string.
	/// </summary>
	static string Run (params string[] args) {
		var output = new StringWriter ();
		Console.SetOut (output);
		GameManagerScript.timesPlayed = 0;
		PlayerPrefs.SetInt ("HS", 1);
		Program.Main (args);
		return output.ToString ();
	}

	/// <summary>
	/// Stops after 300 frames even if done never holds, so a test fails on its asserts rather than
	/// hanging.
	/// </summary>
	static void Until (Func<bool> done) {
		for (int i = 0; i < 300 && !done (); i++)
			Engine.Frame ();
	}

	[Theory]
	[InlineData ("12 wait:20 wait:10", "PlusOne, PerfectText\nwait:10: Score : 1, PerfectText\n")]
	[InlineData ("12 wait:40 wait:24 12", "wait:40: Score : 1, PerfectText\nwait:24: Score : 1\n12: Score : 2, PlusOne\n")]
	[InlineData ("11 restart 12 wait:20 12 11", "shown\n11: Score : 0, GameOverPanel, Best : 1|PlusOne\n11: Score : 2, GameOverPanel, Best : 2")]
	[InlineData ("wait:1 12", "HintText\nhereeee\n12: Score : 1, PlusOne, PerfectText\n")]
	[InlineData ("12 11 restart 12", "restart: Score : 0\nhereeee\n12: Score : 1,")]
	[InlineData ("rate more", "apps/details?id=com.melmebex|apps/developer?id=Example")]
	public void Shows (string args, string shown) {
		var output = Run (args.Split (' '));
		// Each part split on '|' only has to appear somewhere in the output, in any order.
		foreach (var part in shown.Split ('|'))
			Assert.Contains (part, output);
	}

	[Fact]
	public void ThrowLaunchesOnceAndClampsThePull () {
		Run ();
		var body = Ball.GetComponent<Rigidbody2D> ();
		Program.Swipe (30);
		// Gravity costs 9.81 × .02 = .1962 per frame: one frame of it after the first swipe, and
		// four after the second swipe's three more frames, so the second swipe leaves the velocity
		// alone.
		Assert.Equal (12f - .1962f, body.velocity.y, 4);
		Program.Swipe (12);
		Assert.Equal (12f - 4 * .1962f, body.velocity.y, 4);
	}

	[Fact]
	public void NextBallStandsReady () {
		Run ("12");
		Assert.Equal (new Vector3 (0f, -3.7f, 0f), Ball.transform.position);
	}

	[Fact]
	public void RedNetShowsOnlyAboveTheRim () {
		Run ();
		Program.Swipe (12);
		Until (() => GameObject.Find ("BasketballRedNet"));
		Assert.True (Ball.transform.position.y > 3.45f);
		Assert.Equal (0, Ball.GetComponent<Renderer> ().sortingOrder);
		Until (() => !GameObject.Find ("BasketballRedNet"));
		Assert.InRange (Ball.transform.position.y, 0f, .25f);
	}

	[Fact]
	public void NetSweepsAfterTheFirstBasketAndSpeedsUp () {
		Run ("wait:50");
		var hoop = GameObject.Find ("Hoop").transform;
		Assert.Equal (0f, hoop.position.x);
		Program.Play ("12");
		float min = 0f, max = 0f;
		for (int i = 0; i < 300; i++, Engine.Frame ()) {
			min = Math.Min (min, hoop.position.x);
			max = Math.Max (max, hoop.position.x);
		}
		Assert.InRange (min, -2.48f, -2.45f);
		Assert.InRange (max, 2.45f, 2.48f);
		var net = GameObject.Find ("GameManager").GetComponent<GameManagerScript> ().redNet;
		for (int score = 2; score <= 30; score++) {
			var speed = NetMovementScript.speed;
			// A new ball, then a second pass of the same one.
			Ball.GetComponent<PlayerMovement> ().passed = false;
			for (int pass = 0; pass < 2; pass++) {
				// Switching the net off for a frame lets the stub report a fresh trigger enter,
				// because it signals only pairs that were not touching on the previous frame.
				net.SetActive (false);
				Engine.Frame ();
				net.SetActive (true);
				Ball.transform.position = net.transform.position;
				Engine.Frame ();
			}
			// Expects a .002 step at scores 5 to 25 in fives, and none at 30 or at any other
			// score.
			Assert.Equal (score % 5 == 0 && score < 30 ? speed + .002f : speed, NetMovementScript.speed);
		}
	}
}
