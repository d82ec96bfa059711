/*
 * Drives the start's scene through Program.Act and checks the lines it writes to standard output.
 * The constructor sends console output into this test's own StringWriter and then calls
 * Program.Build, so the log begins with the build frame. Run feeds actions and returns the whole
 * log so far, not just the new lines, so later assertions in a test also see earlier output. When
 * reads the clock value that Engine.Log puts at the start of each line, which lets a test check
 * the time between two events.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// Each test builds the start's scene afresh and hands it the trainee's actions; the engine's clock
// is static, so the tests of this one class run one after another.
public class SceneTests
{
	/// <summary>
	/// These are the ten steps in turn. Clicks whose names are not in Program's steps list, such as
	/// kaimen or OnGestureTriggered, are sent to UI Root with no check, and each wait is rounded to
	/// whole frames.
	/// </summary>
	static readonly string[] TenSteps = {
		"click QuesOne", "wait 9", "click OnGestureTriggered", "wait 8",
		"click QuesTwo", "click QuesThree", "wait 12", "click kaimen", "click Kongzha", "wait 15",
		"click QuesFour", "click QuesFive", "wait 16", "click kaimen5", "click kongzha5", "wait 18",
		"click QuesSix", "click QuesSeven", "click QuesSeven0", "wait 18",
		"click QuesEight", "wait 17", "click QuesNine", "wait 12", "click CheckTenthStep" };

	StringWriter log = new StringWriter();

	public SceneTests ()
	{
		// Console.SetOut is process-wide, so whatever Build writes during construction goes into
		// this test's fresh log.
		Console.SetOut(log);
		Program.Build();
	}

	string Run (params string[] actions)
	{
		foreach (string action in actions)
		{
			Program.Act(action);
		}
		return log.ToString();
	}

	// The clock's seconds on the first line that ends with what.
	float When (string what)
	{
		// The log shows the time with two decimals, so intervals read this way are exact only to
		// about 0.01 s, which is why the ranges below have that much slack; First throws if no
		// line ends with what.
		return float.Parse(log.ToString().Split('\n').First(line => line.EndsWith(what)).Split(' ')[0]);
	}

	[Fact]
	public void TheTenStepsInOrderShowEveryTickTheSubmitButtonAndEachVoice()
	{
		string screen = Run(TenSteps);
		for (int step = 1; step <= 10; step++)
		{
			Assert.Contains($"tick{step} on", screen);
			Assert.Contains($"yuyin{step} plays", screen);
		}
		Assert.Contains("SubBtn on", screen);
	}

	[Fact]
	public void AStepOutOfTurnOnlyWarnsAndAnAcceptedStepTakesNoSecondClick()
	{
		string screen = Run("click QuesTwo", "click QuesSeven0", "click CheckTenthStep", "wait 31");
		Assert.Contains("tipLabel on", screen);
		Assert.DoesNotContain("tick2 on", screen);
		Assert.DoesNotContain("LightMa on", screen);
		Assert.DoesNotContain("tuichu on", screen);

		screen = Run("click QuesOne", "click QuesOne");
		// Only the first click of QuesOne may start the left panel's tween; the out-of-turn clicks
		// before it started none.
		Assert.Single(screen.Split('\n'), line => line.EndsWith("UIleft Forward"));
	}

	[Fact]
	public void TheRightAnswerEndsNormallyAndAnyOtherBringsElectricityThenFire()
	{
		Run(TenSteps);
		string screen = Run("type 合上田金线77530接地刀闸", "click SubMit", "wait 17");
		Assert.Contains("donghua2 plays Take 00140", screen);
		Assert.DoesNotContain("electricity on", screen);

		screen = Run("type 断开", "click SubMit", "wait 19.6");
		Assert.Contains("electricity on", screen);
		Assert.Contains("electricity off", screen);
		// Single also checks that exactly one fire clone was made.
		GameObject fire = Engine.objects.Single(o => o.name == "fire(Clone)");
		Assert.True(fire.activeSelf && fire.transform.parent == Program.panel.huoparent);
		Run("wait 1.8");
		Assert.DoesNotContain(fire, Engine.objects);
		Assert.InRange(When("fire(Clone) destroyed") - When("fire(Clone) on"), 1.79, 1.83);
	}

	[Fact]
	public void TheExitShows30SecondsAfterStepTenAndEscapeQuits()
	{
		Run(TenSteps);
		Run("wait 30");
		Assert.InRange(When("tuichu on") - When("tick10 on"), 29.99, 30.01);
		Assert.EndsWith("quit\n", Run("key escape"));
		Assert.True(Engine.quit);
	}

	[Fact]
	public void TheSlidersSetTheFieldOfViewAndTheFisheyeStrengths()
	{
		string screen = Run("slide camera 0.5", "click SetCameraField", "slide fisheye 0.4", "click SetFishYe");
		Assert.Contains("cameraText text 105", screen);
		Assert.Equal(105, Camera.main.fieldOfView);
		Assert.Contains("fisheye strengthX 0.4", screen);
		Assert.Contains("fisheye strengthY 0.4", screen);

		screen = Run("click SetFishYefu");
		Assert.Contains("fisheye strengthX -0.6", screen);
		Assert.Contains("fisheye strengthY -0.6", screen);
		Assert.Contains("cmtext text -0.6", screen);
	}

	[Fact]
	public void TheSubClipLastsItsFramesAndPlays()
	{
		string screen = Run();
		// 440 frames (3060 - 2620) at 30 frames a second last about 14.67 seconds, and the value
		// ends a log line.
		Assert.Contains($" {(3060 - 2620) / 30f}\n", screen);
		Assert.Contains("clip plays 11", screen);
	}

	[Fact]
	public void TheLampGoesOffAndOnEveryHalfSecond()
	{
		Run("wait 1.1");
		Assert.InRange(When("Dengg off"), 0.5, 0.55);
		Assert.InRange(When("Dengg on") - When("Dengg off"), 0.5, 0.55);
	}

	[Fact]
	public void TheViewportCameraTakesItsRectFromItsCorners()
	{
		string screen = Run();
		// Projected by the main camera, whose scale is 500 / 2 / 250 = 1, the corners land at
		// screen points (100, 400) and (300, 100); dividing by the 1000 by 500 screen gives x 0.1,
		// y 0.2, width 0.2 and height 0.6.
		Assert.Contains("Viewport Camera rect Rect { x = 0.1, y = 0.2, width = 0.2, height = 0.6 }", screen);
		Assert.Contains("Viewport Camera orthographicSize 0.6", screen);
	}

	[Fact]
	public void StepOneMovesTheMainCameraToItsSecondPoint()
	{
		Transform[] points = Mcammove.Self.points;
		Run("click QuesOne", "wait 0.75");
		float z = Camera.main.transform.position.z;
		// Halfway through 1.5 seconds, z must lie strictly between the two points, 0.1 clear of
		// each.
		Assert.InRange(z, points[0].position.z + 0.1f, points[1].position.z - 0.1f);
		Run("wait 0.75");
		Assert.Equal(points[1].position, Camera.main.transform.position);
		Run("wait 0.5");
		// Once the move ends, Mcammove's Update leaves the position alone, so it stays on the
		// second point.
		Assert.Equal(points[1].position, Camera.main.transform.position);
	}
}
