/*
 * Plays the start program under xUnit and checks what it printed and the objects it left. Each
 * test's constructor points PlayerPrefs at a fresh temporary file, captures the console in a
 * StringWriter and launches the menu, and Dispose restores the console and deletes the file. Tests
 * send the start's typed commands through run, or step frames directly with start.frame, until and
 * kick, then assert on status lines, sound, animator and ad prints, or on live objects found by
 * name. Because the engine stub, Input and the console are static, the assembly attribute turns
 * off parallel tests.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test launches the start afresh with its own saved preferences, plays it with the start's
// commands (one per job in shared/JOBS.md, then the rules they rest on) and reads what it printed.
public class jobs : IDisposable {
	
	/// <summary>
	/// Captures everything the scripts and stubs print; run and until clear it before each use.
	/// </summary>
	StringWriter output = new StringWriter();
	/// <summary>
	/// The real console, kept so Dispose can put it back.
	/// </summary>
	TextWriter console = Console.Out;
	
	public jobs () {
		// GetTempFileName creates an empty file, which the prefs stub reads as no saved values, so
		// every test starts from defaults.
		PlayerPrefs.path = Path.GetTempFileName();
		Console.SetOut(output);
		// Only builds the menu scene; no frame runs until the first command.
		start.launch();
	}
	
	public void Dispose () {
		Console.SetOut(console);
		File.Delete(PlayerPrefs.path);
	}
	
	// what the commands printed
	string run (params string[] commands) {
		// Cleared first, so the returned text holds only what these commands printed.
		output.GetStringBuilder().Clear();
		foreach (string c in commands) start.run(c);
		return output.ToString();
	}
	
	// frames until the text is printed, 10 s at most
	string until (string text) {
		output.GetStringBuilder().Clear();
		// 500 frames of 0.02 s make the 10 s cap; if the text never appears, the output is
		// returned anyway and the caller's assertion fails.
		for (int i = 0; i < 500 && !output.ToString().Contains(text); i++) start.frame();
		return output.ToString();
	}
	
	/// <summary>
	/// Looked up on each use, since every scene load makes a new ball; with no active ball this
	/// throws.
	/// </summary>
	static Rigidbody ball { get { return GameObject.Find("ball").GetComponent<Rigidbody>(); } }
	static string shown (string name) { return GameObject.Find(name).GetComponent<Text>().text; }
	
	// from the entry screen through the countdown, until the ball is let go
	string play () { return run("press play", "wait 0.3", "wait 2.2"); }
	
	// lets the ball fall into the sensor, then taps at x; what the tap printed
	string kick (string sensor, float x) {
		Transform s = GameObject.Find(sensor).transform;
		// Steps until the ball is falling and its centre is no more than 0.2 above the sensor's,
		// inside the 0.26 reach of the two boxes; a falling ball already below the sensor also
		// ends the loop.
		for (int i = 0; i < 500 && (ball.velocity.y >= 0 || ball.transform.position.y - s.position.y > 0.2f); i++) start.frame();
		// Only the touch's frame is returned; release runs in a separate call, so its output is
		// dropped.
		string printed = run("touch " + x);
		run("release");
		return printed;
	}
	
	[Fact]
	public void splashStaysThreeSecondsThenFadesAndIsSkippedOnceShown () {
		// 2.98 s is 149 frames; 7 more frames reach half alpha at 3.12 s and 7 more remove the
		// splash, and the relaunch checks that a splash once shown is skipped.
		Assert.Contains("splash 1.00", run("wait 2.98"));
		Assert.Contains("splash 0.50", run("wait 0.14"));
		Assert.Contains("splash gone", run("wait 0.14"));
		start.launch();
		Assert.Contains("splash gone", run("wait 0.02"));
	}
	
	[Fact]
	public void quittingEitherSceneShowsTheSplashAgain () {
		run("wait 3.5", "quit");
		start.launch();
		Assert.Contains("splash 1.00", run("wait 0.02"));
		// This quit happens in the game scene, so quitting from both scenes is covered.
		run("wait 3.5", "press play", "wait 0.5", "quit");
		start.launch();
		Assert.Contains("splash 1.00", run("wait 0.02"));
	}
	
	[Fact]
	public void entryPlayerKicksForOneFrameOnArrowsAndKeepsItsPose () {
		Assert.Contains("animator: LKnee True", run("key RightArrow"));
		Assert.Contains("animator: LKnee False", run("wait 0.02"));
		Assert.Contains("animator: RKnee True", run("key LeftArrow"));
		Assert.Contains("animator: LKnee True", run("wait 0.02", "click"));
		Transform player = GameObject.Find("player").transform;
		// Moving the player and stepping once checks that its x is put back to 0.
		player.position = new Vector3(1, 1, 1);
		run("wait 0.02");
		Assert.Equal(0f, player.position.x);
	}
	
	[Fact]
	public void entryPlayerWearsTheSavedShirt () {
		Assert.Contains("shirt col01", run("wait 0.02"));
		// "wait 0.1" after the load lets the game scripts start before press shirt; press exit and
		// "wait 0.3" return to the menu.
		run("press play", "wait 0.3", "wait 0.1", "press shirt", "press exit", "wait 0.3");
		Assert.Matches(@"\[menu .* shirt col02 ", run("wait 0.02"));
		start.launch();
		Assert.Contains("shirt col02", run("wait 0.02"));
	}
	
	[Fact]
	public void buttonsClickThenLoadTheirSceneOrOpenTheirUrl () {
		string s = run("press more");
		Assert.Contains("sound: click on UI", s);
		Assert.DoesNotContain("url:", s);
		Assert.Contains("url: https://", run("wait 0.3"));
		Assert.DoesNotContain("scene:", run("press play", "wait 0.26"));
		Assert.Contains("scene: game", run("wait 0.04"));
		run("wait 0.1");
		// Called directly because pressing shirt runs changeShirt; with no level and no URL,
		// exitToMenu should only click.
		GameObject.Find("shirt").GetComponent<exitButton>().exitToMenu();
		// output.ToString() is read before run clears it, since the click printed outside any run
		// call.
		s = output.ToString() + run("wait 1");
		Assert.Contains("sound: click on UI", s);
		Assert.DoesNotContain("scene:", s);
		Assert.DoesNotContain("url:", s);
		Assert.Contains("scene: menu", run("press exit", "wait 0.3"));
	}
	
	[Fact]
	public void countdownSaysReadySetGoWhileTheBallHangs () {
		run("press play", "wait 0.3");
		string s = run("wait 0.1");
		Assert.Contains("countText:Ready", s);
		Assert.Contains("sound: blip on UI", s);
		Assert.Contains("countText:Set", run("wait 0.7"));
		s = run("wait 0.7");
		Assert.Contains("countText:Go!", s);
		Assert.Contains("ball 3.50", s);
		Assert.DoesNotContain("countText", run("wait 0.7"));
		Assert.True(ball.velocity.y < 0);
	}
	
	[Fact]
	public void touchKicksTheFallingBallUpPushingItToAlternateSides () {
		play();
		float side = 0.5f;
		for (int i = 0; i < 6; i++) {
			string s = kick("kneeRSensor", 100);
			Assert.Contains("animator: trigger RKnee", s);
			Assert.Contains("sound: ball", s);
			Assert.True(ball.velocity.y > 5f);
			// Only kicks that give the ball a sideways speed are checked; each must be 0.5, the
			// builder's sideForce, with the sign flipping every time.
			if (ball.velocity.x == 0) continue;
			Assert.Equal(side, ball.velocity.x);
			side = -side;
		}
		Transform player = GameObject.Find("player").transform;
		player.position = new Vector3(1, 1, 1);
		start.frame();
		Assert.Equal(0f, player.position.x);
	}
	
	[Theory]
	[InlineData("kneeRSensor", 700, "RKnee")]
	[InlineData("kneeLSensor", 700, "LKnee")]
	[InlineData("kneeLSensor", 100, null)]
	[InlineData("footRSensor", 100, "RFoot")]
	[InlineData("footRSensor", 700, null)]
	[InlineData("footLSensor", 700, "LFoot")]
	[InlineData("footLSensor", 100, null)]
	public void eachSensorTakesTouchesOnItsHalfOfTheScreen (string sensor, int x, string trigger) {
		play();
		string s = kick(sensor, x);
		if (trigger == null) Assert.DoesNotContain("trigger", s);
		else Assert.Contains("animator: trigger " + trigger, s);
	}
	
	[Fact]
	public void aRisingBallIsNotKicked () {
		play();
		kick("footLSensor", 700);
		// A second tap right after the kick, while the ball still rises; frames then run until it
		// is above 2, and hits must still be 1.
		run("touch 700");
		for (int i = 0; i < 100 && ball.transform.position.y < 2f; i++) start.frame();
		Assert.Equal("1", shown("hits"));
	}
	
	[Fact]
	public void switchingPartsRaisesTheBonusARepeatDropsItAndTheRecordStays () {
		play();
		kick("kneeRSensor", 100);
		kick("kneeLSensor", 700);
		// The switch from right knee to left knee brings 30; repeating the left knee adds only 10,
		// giving 40.
		Assert.Equal("30", shown("score"));
		ParticleSystem particles = ball.GetComponent<ParticleSystem>();
		Assert.True(particles.isPlaying);
		run("wait 0.5");
		Assert.False(particles.isPlaying);
		kick("kneeLSensor", 700);
		Assert.Equal("40", shown("score"));
		Assert.Equal("3", shown("hits"));
		Assert.Equal("40", shown("record"));
		// Space clears the round, but the record stays, also after a relaunch reads the saved
		// preferences.
		run("key Space");
		Assert.Equal("40", shown("record"));
		start.launch();
		play();
		Assert.Equal("40", shown("record"));
	}
	
	[Fact]
	public void theFloorEndsTheRoundAndEveryFifthRoundShowsTheAd () {
		Assert.Contains("ad: interstitial prepared in test mode", play());
		for (int round = 1; round <= 5; round++) {
			string s = until("sound: oh on ball");
			Assert.Equal(round == 5, s.Contains("ad: interstitial shown"));
			// The reset button must still be hidden 0.9 s after the floor, or 3.9 s in the fifth
			// round with the ad, and shown 0.2 s later.
			s = run(round == 5 ? "wait 3.9" : "wait 0.9");
			Assert.Contains("reset hidden", s);
			Assert.DoesNotContain("sound: oh", s);
			Assert.Contains("reset shown", run("wait 0.2"));
			run("key Space");
		}
	}
	
	[Fact]
	public void resetButtonRunsTheCountdownAgainKeepingTheRecord () {
		play();
		kick("kneeRSensor", 100);
		until("sound: oh");
		// Reset is pressed 1 s after the floor; 0.32 s later the countdown has begun again with
		// the last score still shown.
		string s = run("wait 1", "press reset");
		Assert.Contains("sound: click on UI", s);
		Assert.Contains("reset shown", s);
		s = run("wait 0.32");
		Assert.Contains("countText:Ready score:10", s);
		Assert.Contains("reset hidden", s);
		s = run("wait 2.2");
		// After the countdown, score and hits are 0, the record keeps 10 and the ball is back near
		// 3.5.
		Assert.Contains("score:0 hits:0 record:10", s);
		Assert.True(ball.transform.position.y > 3.4f);
	}
	
	[Fact]
	public void spaceResetsBallScoreAndHits () {
		play();
		kick("kneeRSensor", 100);
		Assert.Contains("score:0 hits:0 record:10 | reset hidden | ball 3.50", run("key Space"));
	}
	
	[Fact]
	public void shirtButtonStepsThroughEightShirtsAndSavesIt () {
		play();
		string s = run("press shirt");
		Assert.Contains("sound: click on UI", s);
		Assert.Contains("shirt col02", s);
		// Six more presses step col02 to col08 and the seventh wraps to col01; the last press
		// leaves col02 saved for the relaunch.
		Assert.Contains("shirt col08", run("press shirt", "press shirt", "press shirt", "press shirt", "press shirt", "press shirt"));
		Assert.Contains("shirt col01", run("press shirt"));
		run("press shirt");
		start.launch();
		Assert.Contains("shirt col02", run("press play", "wait 0.3", "wait 0.02"));
	}
	
	[Fact]
	public void headFollowsTheBallFromGo () {
		play();
		run("wait 0.2");
		Vector3 target = GameObject.Find("headTarget").transform.position, b = ball.transform.position, head = GameObject.Find("head").transform.position;
		// Checked to three decimals: the target sits 0.1 above the ball and 1.6 further along -z.
		Assert.Equal(b.y + 0.1f, target.y, 3);
		Assert.Equal(b.z - 1.6f, target.z, 3);
		// the head's -z, turned by its rotation, points at the target
		Quaternion q = GameObject.Find("head").transform.rotation;
		// q v q* with the pure quaternion (0, 0, -1, 0) rotates the vector -z; for a unit q the
		// conjugate is its inverse.
		Quaternion facing = q * new Quaternion(0, 0, -1, 0) * new Quaternion(-q.x, -q.y, -q.z, q.w);
		Vector3 to = target - head;
		float length = MathF.Sqrt(to.x * to.x + to.y * to.y + to.z * to.z);
		Assert.Equal(to.x / length, facing.x, 3);
		Assert.Equal(to.y / length, facing.y, 3);
		Assert.Equal(to.z / length, facing.z, 3);
	}
	
	[Fact]
	public void sunTurnsADegreeAboutXEachFrame () {
		play();
		Quaternion q = GameObject.Find("sun").transform.rotation;
		// 180 frames; at one degree per frame that is the half turn checked below.
		for (int i = 0; i < 180; i++) start.frame();
		// half a turn about X: q * (1, 0, 0, 0)
		Quaternion r = GameObject.Find("sun").transform.rotation;
		// Multiplying out q * (1, 0, 0, 0) gives (q.w, q.z, -q.y, -q.x), each part checked to
		// 0.05.
		Assert.Equal(q.w, r.x, 0.05);
		Assert.Equal(q.z, r.y, 0.05);
		Assert.Equal(-q.y, r.z, 0.05);
		Assert.Equal(-q.x, r.w, 0.05);
	}
}
