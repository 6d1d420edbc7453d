// The host: does the Unity editor's and the player's part. It builds MainScene in code whenever it
// loads, runs the frames and turns each line of input into what the player's hands would do.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using MadLevelManager;
using EpicToonFX;

/// <summary>
/// Runs the game from a text console, one line of input at a time. Main reads a level number, and
/// Start registers fifteen level entries that all load MainScene, hooks Build to scene loading
/// once, loads the level and runs one frame. Every MainScene load calls Build, which reassigns the
/// shared static fields (bear, attack, controls, screen, civilians, buttons). Do, Thing, Touch and
/// Screen read those fields, so they only make sense after a MainScene build. Do turns a line into
/// a collision, a button press or stick input, then advances time through Wait. Main prints
/// Screen's text whenever Do reports no error.
/// </summary>
public static class Host {

	public static GameObject bear;
	public static GameObject attack;
	public static Canvas controls;
	static Canvas screen;
	public static CivilianController[] civilians;
	public static Dictionary<string, AnimatedButton> buttons;
	/// <summary>
	/// Scene name that Screen last reported. Build resets it to null, so reloading MainScene, as a
	/// restart does, prints the scene line again.
	/// </summary>
	static string shownScene;

	// Level N asks for points of tags[N - 1]; Gas scores in no level.
	static string[] tags = { "Car", "StreetLights", "Wall", "SignBoards", "Tree", "TrashBin", "Fence", "Container", "Barrel", "Boxes", "RoadBarrier", "PipeLines", "MailBoxes", "Hydrants", "Civilian", "Gas" };
	/// <summary>
	/// One target per level, by the same index as tags and instructions: level 15 pairs tags[14]
	/// "Civilian" with 5 and "Catch 5 civilians".
	/// </summary>
	static int[] targets = { 250, 150, 280, 180, 380, 200, 300, 250, 180, 160, 260, 360, 200, 290, 5 };
	static string[] instructions = { "Smash cars", "Smash street lights", "Smash walls", "Smash sign boards", "Smash trees", "Smash trash bins", "Smash fences", "Smash containers", "Smash barrels", "Smash boxes", "Smash road barriers", "Smash pipe lines", "Smash mail boxes", "Smash hydrants", "Catch 5 civilians" };

	static void Main (string[] args) {
		int level;
		// The checks short-circuit, so Start runs only on a single argument that parses. "0"
		// parses, but Start returns false for it, so it still gets the usage line.
		if (args.Length != 1 || !int.TryParse(args[0], out level) || !Start(level)) {
			System.Console.WriteLine("Give a level from 1 to 15: dotnet run --project example -- N");
			return;
		}
		System.Console.WriteLine(Screen());
		string line;
		while ((line = System.Console.ReadLine()) != null) {
			// An error line from Do replaces the screen for that input. The loop ends when
			// ReadLine returns null at the end of input.
			System.Console.WriteLine(Do(line) ?? Screen());
		}
	}

	/// <summary>
	/// Loads "Level N" of MainScene and runs its first frame; false for a level outside 1 to 15.
	/// </summary>
	public static bool Start (int level) {
		if (level < 1 || level > 15) {
			return false;
		}
		// The configuration is filled and Build subscribed only on the first call, so a second
		// Start cannot register Build twice. Arguments hold the zero-based index: "Level 1"
		// carries "0".
		if (MadLevel.configuration.Count == 0) {
			for (int i = 0; i < 15; i++) {
				MadLevelEntry entry = new MadLevelEntry();
				entry.name = "Level " + (i + 1);
				entry.sceneName = "MainScene";
				entry.arguments = i.ToString();
				MadLevel.configuration.Add(entry);
			}
			SceneManager.sceneLoaded += Build;
		}
		// Loading ends in SceneManager.LoadScene, which destroys every object before calling
		// Build, so the static fields point at fresh objects once this returns.
		MadLevel.LoadLevelByName("Level " + level);
		// One frame lets Awake and Start run on the new scripts before Main prints the first
		// screen.
		Wait(0);
		return true;
	}

	/// <summary>
	/// Runs on every scene load. For any scene but MainScene it only clears shownScene.
	/// </summary>
	static void Build (string scene) {
		shownScene = null;
		if (scene != "MainScene") {
			return;
		}
		// Prefabs wait under an inactive root, as outside the scene.
		GameObject prefabs = new GameObject("Prefabs");
		prefabs.SetActive(false);
		GameObject wallEffect = Child(prefabs, "WallPartical");
		TrigActive trig = wallEffect.AddComponent<TrigActive>();
		trig._Partical = Child(wallEffect, "Particle");
		// The Particle child starts hidden under the wall effect.
		trig._Partical.SetActive(false);
		trig.TimeDelay = 1;
		GameObject hydrantEffect = Child(prefabs, "HydrantPartical");
		hydrantEffect.AddComponent<setRtation>();
		hydrantEffect.AddComponent<Light>().intensity = 2;
		hydrantEffect.AddComponent<ETFXLightFade>();
		hydrantEffect.AddComponent<AudioSource>();
		hydrantEffect.AddComponent<ETFXPitchRandomizer>();
		hydrantEffect.AddComponent<ETFXRotation>().rotateVector = new Vector3(0, 90, 0);
		// Instantiate gives its copy no parent, so copies of Attack are active and run their
		// scripts, while this original under the inactive root never does.
		attack = Child(prefabs, "Attack");
		Meleeattack melee = attack.AddComponent<Meleeattack>();
		melee._WallPartical = wallEffect;
		melee._hydrantpartical = hydrantEffect;
		// Touch needs a collider on both objects, so without this box the attack copies would
		// touch nothing.
		attack.AddComponent<BoxCollider>();

		bear = new GameObject("Bear");
		bear.tag = "Player";
		bear.AddComponent<BoxCollider>();
		bear.AddComponent<PlayerAnimationC>();
		bear.AddComponent<CharacterMotorC>();
		bear.AddComponent<StatusC>();
		PlayerTrigger body = bear.AddComponent<PlayerTrigger>();
		body._WallPartical = wallEffect;
		body._hydrantpartical = hydrantEffect;
		PlayerRun run = bear.AddComponent<PlayerRun>();
		// ZoneBasic is a child object, so it is destroyed along with the bear on every scene load.
		run.ZoneBasic = Child(bear, "ZoneBasic");
		run.walkSpeed = 4;
		run.runSpeed = 8;
		run.walk = Clip("Walk");
		run.run = Clip("Run");
		run.Idle2Legs = Clip("Idle2Legs");
		run.Idle4Legs = Clip("Idle4Legs");

		// The controls get their own canvas, so Screen can print "Uic off" and Do can refuse their
		// buttons whenever its enabled flag is false.
		controls = new GameObject("Uic").AddComponent<Canvas>();
		screen = new GameObject("Screen").AddComponent<Canvas>();
		GameManager manager = new GameObject("GameManager").AddComponent<GameManager>();
		manager.Uic = controls;
		manager._levelsInstruction = instructions;
		manager.TotalDummy = targets;
		// Labels are Text children of the screen canvas. Show prints each one under its object
		// name once its text is not empty.
		manager.insStart = Label(screen.gameObject, "Instruction");
		manager._Target = Label(screen.gameObject, "Target");
		GaneTimer timer = new GameObject("GaneTimer").AddComponent<GaneTimer>();
		timer._timetext = Label(screen.gameObject, "Time");
		timer.gameInMinutes = 1;
		timer.SecondsGame = 60;
		manager._pausePanel = Child(screen.gameObject, "PausePanel");
		manager.pauseScore = Label(manager._pausePanel, "Score");
		manager._successPanel = Child(screen.gameObject, "SuccessPanel");
		manager.levlnameSuccess = Label(manager._successPanel, "Level");
		manager.successTargettext = Label(manager._successPanel, "Target");
		manager.successTotal = Label(manager._successPanel, "Total");
		manager.successscore = Label(manager._successPanel, "Score");
		manager._failPanel = Child(screen.gameObject, "FailPanel");
		manager.LevlnameFail = Label(manager._failPanel, "Level");
		manager.failTotal = Label(manager._failPanel, "Total");
		manager.failScore = Label(manager._failPanel, "Score");

		// Rebuilt on each Build and keyed by object name. Do looks up "press NAME" here, and the
		// seven names used are distinct, so none overwrites another.
		buttons = new Dictionary<string, AnimatedButton>();
		Button(controls.gameObject, "Pause").onClick.AddListener(manager.Pause);
		AnimatedButton runButton = Button(controls.gameObject, "Run");
		runButton.onClick.AddListener(run.RunNow);
		runButton.gameObject.AddComponent<Image>();
		// Both listeners go on the same click in registration order: RunNow first, then SwapColor.
		ColorSwapper swapper = runButton.gameObject.AddComponent<ColorSwapper>();
		swapper.enabledColor = new Color(1, 1, 1, 1);
		swapper.disabledColor = new Color(0.5f, 0.5f, 0.5f, 1);
		runButton.onClick.AddListener(swapper.SwapColor);
		Button(controls.gameObject, "Legs").onClick.AddListener(run.Two_Four_Legs);
		Button(manager._pausePanel, "Resume").onClick.AddListener(manager.Resume);
		Button(manager._pausePanel, "Home").onClick.AddListener(manager.PauseHome);
		Button(manager._pausePanel, "Restart").onClick.AddListener(manager.PauseRestart);
		Button(manager._successPanel, "Next").onClick.AddListener(manager.Next);
		// The panels are hidden only after their buttons and labels exist. While hidden, Show
		// skips them and their buttons fail IsActive, so Do refuses them.
		manager._pausePanel.SetActive(false);
		manager._successPanel.SetActive(false);
		manager._failPanel.SetActive(false);

		// Five civilians stand 4 to 28 m from the bear: sprint, run and walk bands.
		civilians = new CivilianController[5];
		for (int i = 0; i < 5; i++) {
			GameObject man = new GameObject("Civilian " + (i + 1));
			man.tag = "Civilian";
			// The bear stays at the origin, so the x values give distances: i = 0 to 4 puts
			// civilians at 4, 10, 16, 22 and 28 m.
			man.transform.position = new Vector3(4 + 6 * i, 0, 0);
			man.AddComponent<BoxCollider>();
			man.AddComponent<NavMeshAgent>();
			man.AddComponent<Animator>();
			CivilianController civilian = man.AddComponent<CivilianController>();
			civilian.Bear = bear.transform;
			civilian.SprintDist = 2;
			civilian.RunDist = 8;
			civilian.WalkDist = 15;
			civilian.TotalHealth = 30;
			civilian.sc = Child(man, "Health").AddComponent<Image>();
			civilian.WayPoints = new Transform[3];
			for (int j = 0; j < 3; j++) {
				GameObject point = new GameObject("Waypoint " + (i + 1) + "." + (j + 1));
				point.AddComponent<BoxCollider>();
				// Each civilian's three waypoints lie on its own x line at z = 0, 10 and 20.
				point.transform.position = new Vector3(4 + 6 * i, 0, 10 * j);
				civilian.WayPoints[j] = point.transform;
			}
			civilians[i] = civilian;
		}
	}

	/// <summary>
	/// The child starts active, and only the parent's state decides whether it runs.
	/// </summary>
	static GameObject Child (GameObject parent, string name) {
		GameObject child = new GameObject(name);
		child.transform.parent = parent.transform;
		return child;
	}

	static Text Label (GameObject parent, string name) {
		return Child(parent, name).AddComponent<Text>();
	}

	static AnimationClip Clip (string name) {
		AnimationClip clip = new AnimationClip();
		clip.name = name;
		return clip;
	}

	/// <summary>
	/// The Animator is added before the AnimatedButton. Each button is registered under its name,
	/// replacing any earlier button of that name.
	/// </summary>
	static AnimatedButton Button (GameObject parent, string name) {
		GameObject button = Child(parent, name);
		button.AddComponent<Animator>();
		buttons[name] = button.AddComponent<AnimatedButton>();
		return buttons[name];
	}

	/// <summary>
	/// Does one line of the player's input and runs a frame; returns a line saying what was wrong
	/// with the input, or null.
	/// </summary>
	public static string Do (string line) {
		// Empty entries are dropped, so extra spaces do no harm. An empty line gives no words and
		// ends in an error message.
		string[] words = line.Split(' ', System.StringSplitOptions.RemoveEmptyEntries);
		float seconds, h, v;
		// "wait" is the only command accepted in any scene. A negative or unparsable number falls
		// through to the checks below.
		if (words.Length == 2 && words[0] == "wait" && float.TryParse(words[1], out seconds) && seconds >= 0) {
			Wait(seconds);
			return null;
		}
		if (SceneManager.activeScene != "MainScene") {
			return "Only wait works outside MainScene.";
		}
		// A bare tag makes the bear's own collider meet a new object carrying that tag.
		if (words.Length == 1 && System.Array.IndexOf(tags, words[0]) >= 0) {
			Touch(bear, Thing(words[0]));
		} else if (words.Length == 2 && words[0] == "attack" && System.Array.IndexOf(tags, words[1]) >= 0) {
			// "attack TAG" makes a fresh copy of the Attack prefab at the bear's position and
			// rotation meet the object. The copy is not destroyed here.
			Touch(Object.Instantiate(attack, bear.transform.position, bear.transform.rotation), Thing(words[1]));
		} else if (words.Length == 2 && words[0] == "press" && buttons.ContainsKey(words[1])) {
			AnimatedButton button = buttons[words[1]];
			// A button shows only while its object is active and its canvas enabled.
			if (!button.IsActive() || (button.transform.parent == controls.transform && !controls.enabled)) {
				return words[1] + " is not on the screen.";
			}
			// The finger lands in the next frame.
			Wait(0);
			PointerEventData left = new PointerEventData();
			left.button = PointerEventData.InputButton.Left;
			button.OnPointerDown(left);
		} else if (words.Length == 3 && words[0] == "move" && float.TryParse(words[1], out h) && float.TryParse(words[2], out v)) {
			// Move only stores the stick values. They take effect while the frames below run.
			bear.GetComponent<PlayerAnimationC>().moveHorizontal = h;
			bear.GetComponent<PlayerAnimationC>().moveVertical = v;
		} else {
			// The button list comes from the current dictionary keys, so it shows the buttons of
			// the latest build.
			return "Say a tag (" + string.Join(", ", tags) + "), attack TAG, press BUTTON (" + string.Join(", ", buttons.Keys) + "), move H V or wait SECONDS.";
		}
		// A click lands 0.1 s after the press.
		Wait(words[0] == "press" ? 0.1f : 0);
		return null;
	}

	/// <summary>
	/// Runs frames at 30 a second; at least one.
	/// </summary>
	public static void Wait (float seconds) {
		// The frame count is seconds × 30, rounded, with a minimum of one: wait 0 runs 1 frame and
		// wait 2.5 runs 75. Loop.Frame multiplies each 1/30 s step by Time.timeScale for scaled
		// time.
		for (int i = 0; i < System.Math.Max(1, System.Math.Round(seconds * 30)); i++) {
			Loop.Frame(1 / 30f);
		}
	}

	/// <summary>
	/// A new street object with the tag, as the scene holds them; for Civilian the next living one.
	/// </summary>
	public static GameObject Thing (string tag) {
		// Civilians are never created here. The first one in array order that is not dead is
		// returned, and once all five are dead the last one is returned anyway.
		if (tag == "Civilian") {
			foreach (CivilianController civilian in civilians) {
				if (!civilian.isDead) {
					return civilian.gameObject;
				}
			}
			return civilians[4].gameObject;
		}
		// Every other tag gets a new object on each call, and the host never destroys it.
		GameObject thing = new GameObject(tag);
		thing.tag = tag;
		thing.AddComponent<Rigidbody>().isKinematic = true;
		thing.AddComponent<BoxCollider>();
		thing.AddComponent<AudioSource>().enabled = false;
		Child(thing, "Partical").SetActive(false);
		if (tag == "Wall") {
			Child(thing, "AB");
		}
		if (tag == "Car") {
			thing.AddComponent<Animation>();
			thing.AddComponent<RotateObjectC>().enabled = false;
		}
		return thing;
	}

	/// <summary>
	/// Two colliders meet: each object is told of the other, as the physics engine would.
	/// </summary>
	public static void Touch (GameObject a, GameObject b) {
		// If either object lacks a collider, nothing is sent. Otherwise a hears of b first, and
		// SendMessage skips any object that is inactive.
		Collider ca = a.GetComponent<Collider>();
		Collider cb = b.GetComponent<Collider>();
		if (ca && cb) {
			a.SendMessage("OnTriggerEnter", cb);
			b.SendMessage("OnTriggerEnter", ca);
		}
	}

	/// <summary>
	/// What the screen shows: a scene change, the texts and open panels, the controls and the bear.
	/// </summary>
	public static string Screen () {
		string shown = "";
		// The scene line appears only when the active scene differs from the last one reported.
		if (SceneManager.activeScene != shownScene) {
			shownScene = SceneManager.activeScene;
			shown = "Scene: " + shownScene + " (" + MadLevel.currentLevelName + ")\n";
		}
		// Outside MainScene only the scene line is returned, without its newline. It is an empty
		// string if the scene has not changed.
		if (shownScene != "MainScene") {
			return shown.TrimEnd();
		}
		PlayerAnimationC bearAnimation = bear.GetComponent<PlayerAnimationC>();
		// The screen canvas is always listed, and the controls only while their canvas is enabled.
		shown += Show(screen.transform) + "\n" + (controls.enabled ? Show(controls.transform) : "Uic off");
		shown += "\nBear | " + (bear.GetComponent<PlayerRun>().isRunning ? "running" : "walking") + (bearAnimation.idle ? " | idle " + bearAnimation.idle.name : "") + (bear.GetComponent<StatusC>().dead ? " | dead" : "");
		return shown;
	}

	/// <summary>
	/// Walks the active children in order: a Text prints as "name: text" unless its text is empty,
	/// a button prints as "[name]", and any other child, such as an open panel, starts a new line
	/// and is walked the same way.
	/// </summary>
	static string Show (Transform panel) {
		string shown = panel.name;
		for (int i = 0; i < panel.childCount; i++) {
			GameObject item = panel.GetChild(i).gameObject;
			if (!item.activeSelf) {
				continue;
			}
			if (item.GetComponent<Text>()) {
				shown += item.GetComponent<Text>().text == "" ? "" : " | " + item.name + ": " + item.GetComponent<Text>().text;
			} else if (item.GetComponent<AnimatedButton>()) {
				shown += " | [" + item.name + "]";
			} else {
				shown += "\n" + Show(item.transform);
			}
		}
		return shown;
	}
}
