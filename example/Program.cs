// The start: it does the engine's part for the scripts in src/. It builds the scene, runs its frames and
// hands it the trainee's actions, read one a line from standard input (see README.md).
using System;
using System.Linq;
using UnityEngine;
using UnityStandardAssets.ImageEffects;

/// <summary>
/// Plays the engine's part for the scripts: Build wires the scene once, then Act turns each input
/// line into clicks, typed text, slider values, key presses or frames of the fixed clock.
/// </summary>
public static class Program
{
	/// <summary>
	/// Build replaces both fields on each call, and the tests read the scene through them after
	/// each Act.
	/// </summary>
	public static QuestionPanel panel;
	public static SliderContro sliders;

	// The click method of each step box, in the order of timuBox.
	static string[] steps = { "QuesOne", "QuesTwo", "QuesThree", "QuesFour", "QuesFive", "QuesSix", "QuesSeven", "QuesEight", "QuesNine", "CheckTenthStep", "QuesSeven0" };

	public static void Main ()
	{
		Build();
		string line;
		// The loop ends at end of input or once Engine.quit is set, which Application.Quit does,
		// for example after the action "key escape".
		while (!Engine.quit && (line = Console.ReadLine()) != null)
		{
			Act(line);
		}
	}

	public static void Build ()
	{
		// Without this reset, a second Build (each test builds anew) would keep the old scene's
		// objects, and their behaviours would keep running next to the new ones.
		Engine.Reset();
		GameObject mainCamera = new GameObject("Main Camera");
		Camera camera = mainCamera.AddComponent<Camera>();
		camera.orthographicSize = 250;
		Mcammove move = mainCamera.AddComponent<Mcammove>();
		// The camera's two points sit at z -10 and -4, and the camera starts on the first.
		move.points = new[] { Point("point0", 0, 0, -10), Point("point1", 0, 0, -4) };
		mainCamera.transform.position = move.points[0].position;

		GameObject ui = new GameObject("UI Root");
		panel = ui.AddComponent<QuestionPanel>();
		panel.tipLabel = Make<UILabel>("tipLabel");
		panel.tipLabel.gameObject.SetActive(false);
		panel.tenMessage = Make<UILabel>("tenMessage");
		// Many with first 1 and count 11 makes box1 to box11, so timuBox[i] answers steps[i]; each
		// box has a BoxCollider so that Click can check whether it is enabled.
		panel.timuBox = Many<BoxCollider>("box", 1, 11).Select(box => box.gameObject).ToArray();
		panel.sprites = Many<UISprite>("tick", 1, 10);
		panel.SubBtn = Hidden("SubBtn");
		panel.tuichu = Hidden("tuichu");
		panel.UIleft = Make<TweenPosition>("UIleft");
		panel.donghua1 = Clips("donghua1", "Take 001", "Take 0010");
		panel.donghua1.clip = panel.donghua1["Take 001"].clip;
		panel.donghua2 = Clips("donghua2", "Take 0011", "Take 0012", "Take 0013", "Take 0014", "Take 0015", "Take 0017", "Take 0019", "Take 00115", "Take 00117", "Take 00119", "Take 00127", "Take 00133", "Take 00138", "Take 00140", "Take 00146");
		panel.macamera = mainCamera.transform;
		panel.SpherePos = Point("SpherePos", 0, 0, 2);
		panel.LightMa = Hidden("LightMa");
		panel.PreFire = Hidden("fire");
		panel.electricity = Hidden("electricity");
		panel.huoparent = Point("huoparent", 0, 0, 3);
		// Unlike the ticks, the voices start at 0: yuyin0 to yuyin10.
		panel.yuyints = Many<AudioSource>("yuyin", 0, 11);
		panel.shoushi = Enumerable.Range(0, 6).Select(i => Hidden("shoushi" + i)).ToArray();

		sliders = ui.AddComponent<SliderContro>();
		sliders.camUiSlider = Make<UISlider>("camUiSlider");
		sliders.fishyeSilder = Make<UISlider>("fishyeSilder");
		sliders.mainCamera = camera;
		sliders.cameraText = Make<UILabel>("cameraText");
		sliders.cmtext = Make<UILabel>("cmtext");
		sliders.fisheye = mainCamera.AddComponent<Fisheye>();

		Make<LightBlinker>("lamp").Dengg = new GameObject("Dengg");
		Animation clip = Make<Animation>("clip");
		clip.clip = new AnimationClip { name = "clip", length = 120, frameRate = 30 };
		Make<NewBehaviourScript>("subclip").ClipAnimation = clip;

		GameObject viewport = new GameObject("Viewport Camera");
		viewport.AddComponent<Camera>();
		UIViewport corners = viewport.AddComponent<UIViewport>();
		corners.topLeft = Point("topLeft", -400, 150, 0);
		corners.bottomRight = Point("bottomRight", -200, -150, 0);

		// One frame runs here, so every behaviour's Start and first Update happen at time 1/64
		// before any action; tests that call Run() with no actions read only this frame's log.
		Engine.Run(Time.deltaTime);
	}

	public static void Act (string line)
	{
		// Echoing the action puts each input line in the log, ahead of the output it causes.
		Console.WriteLine("> " + line);
		// The limit of 2 keeps everything after the first space together, so "type" can set text
		// with spaces and "slide camera 0.5" gives "slide" and "camera 0.5"; any other first word
		// does nothing.
		string[] words = line.Split(' ', 2);
		string rest = words.Length > 1 ? words[1] : "";
		switch (words[0])
		{
			case "wait":
				// Engine.Run rounds to whole frames of 1/64 s, so "wait 0.75" runs 48 frames.
				Engine.Run(float.Parse(rest));
				break;
			case "click":
				Click(rest);
				break;
			case "type":
				panel.tenMessage.text = rest;
				break;
			case "slide":
				// The first word "camera" picks the field-of-view slider and any other word the
				// fisheye slider; no frame runs, so the value only takes effect once a click reads
				// it.
				string[] slider = rest.Split(' ');
				(slider[0] == "camera" ? sliders.camUiSlider : sliders.fishyeSilder).value = float.Parse(slider[1]);
				break;
			case "key":
				// Parsing ignores case, so "key escape" matches Escape; Step clears Input.up at
				// the end of the frame, so GetKeyUp is true for that one frame only.
				Input.up = Enum.Parse<KeyCode>(rest, true);
				Engine.Run(Time.deltaTime);
				break;
		}
	}

	/// <summary>
	/// As in NGUI, a step box whose collider is off, or a hidden submit button, takes no click.
	/// </summary>
	static void Click (string method)
	{
		// A name found in steps targets its box, "SubMit" targets the submit button, and any other
		// name targets UI Root, which is active and has no BoxCollider, so clicks such as
		// SetCameraField always go through.
		int step = Array.IndexOf(steps, method);
		GameObject target = step >= 0 ? panel.timuBox[step] : method == "SubMit" ? panel.SubBtn : panel.gameObject;
		BoxCollider collider = target.GetComponent<BoxCollider>();
		if (target.activeSelf && (collider == null || collider.enabled))
		{
			// UI Root holds both QuestionPanel and SliderContro, so a method of either one
			// receives the message.
			panel.gameObject.SendMessage(method);
		}
	}

	static T Make<T> (string name) where T : Component, new()
	{
		// AddComponent runs a behaviour's Awake at once, so a field set on the result is set after
		// Awake.
		return new GameObject(name).AddComponent<T>();
	}

	static T[] Many<T> (string name, int first, int count) where T : Component, new()
	{
		// Names run from name+first to name+(first+count-1); for example ("tick", 1, 10) makes
		// tick1 to tick10.
		return Enumerable.Range(first, count).Select(i => Make<T>(name + i)).ToArray();
	}

	static GameObject Hidden (string name)
	{
		GameObject hidden = new GameObject(name);
		// The object is created active, so this logs "name off" during the build, and its
		// behaviours take no frames until it is set active.
		hidden.SetActive(false);
		return hidden;
	}

	static Transform Point (string name, float x, float y, float z)
	{
		Transform point = new GameObject(name).transform;
		point.position = new Vector3(x, y, z);
		return point;
	}

	static Animation Clips (string name, params string[] clips)
	{
		Animation animation = Make<Animation>(name);
		foreach (string clip in clips)
		{
			// Each clip is 10 seconds long at 30 frames a second and is stored under its own name.
			animation.AddClip(new AnimationClip { name = clip, length = 10, frameRate = 30 }, clip);
		}
		return animation;
	}
}
