/*
 * Drives whole levels through Host and checks what the player would see. Start loads a level by
 * number, Do runs a text command such as a smash, a move or a button press, Wait advances game
 * time, and Touch makes two objects meet. Each test then reads GameManager.ins, GaneTimer.ins, UI
 * texts and component flags to check scoring, timing, panels, buttons, civilians and effects. A
 * later Host.Start replaces the running level, so one test can check two levels in turn.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using MadLevelManager;
using EpicToonFX;
using Xunit;
using Object = UnityEngine.Object;

// One test for each thing the game does, then the rules those rest on. The engine stand-in keeps
// static state, so all tests stand in one class and run one at a time.
public class GameTests {

	/// <summary>
	/// Runs one command the given number of times. A non-null reply from Do fails the test at once,
	/// so a command the game rejects cannot pass unnoticed.
	/// </summary>
	static void Play (string line, int times = 1) {
		for (int i = 0; i < times; i++) {
			Assert.Null(Host.Do(line));
		}
	}

	/// <summary>
	/// Spawns the attack prefab at the origin with no rotation. Tests hand it to Touch to decide
	/// what it reaches first.
	/// </summary>
	static GameObject Attack () {
		return Object.Instantiate(Host.attack, Vector3.zero, Quaternion.identity);
	}

	/// <summary>
	/// Sends all later Console writes into the returned writer, so a test can search the text a
	/// call logs.
	/// </summary>
	static StringWriter Output () {
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		return output;
	}

	/// <summary>
	/// Allows 0.01 of distance, since vectors built from rotations carry small float errors.
	/// </summary>
	static void Near (Vector3 expected, Vector3 actual) {
		Assert.InRange(Vector3.Distance(expected, actual), 0, 0.01f);
	}

	[Fact]
	public void LevelStartShowsInstructionNamesTotalsBannerAndTimer () {
		ConsoliAds.Instance.bannerShown = false;
		// Level 16 is refused while level 2 loads, so Start reports whether the level exists.
		Assert.False(Host.Start(16));
		Assert.True(Host.Start(2));
		GameManager manager = GameManager.ins;
		Assert.Equal("Smash street lights", manager.insStart.text);
		Assert.Equal("Level 2", manager.levlnameSuccess.text);
		Assert.Equal("Level 2", manager.LevlnameFail.text);
		Assert.Equal("150", manager.successTotal.text);
		Assert.Equal("150", manager.failTotal.text);
		Assert.Equal("0 / 150", manager._Target.text);
		Assert.True(ConsoliAds.Instance.bannerShown);
		// The clock shows 01:59 at once, then 01:58 after 1.5 seconds, so it counts down from 119
		// whole seconds.
		Assert.Equal("01:59", GaneTimer.ins._timetext.text);
		Host.Wait(1.5f);
		Assert.Equal("01:58", GaneTimer.ins._timetext.text);
	}

	[Fact]
	public void SmashingPastTheTargetWinsTheLevel () {
		Host.Start(2);
		int saved = PlayerPrefs.GetInt("TotalScore");
		// Nineteen street lights at 8 points each give 152, past the target of 150. The label
		// stops at 150 / 150.
		Play("StreetLights", 19);
		Host.Wait(2.7f);
		Assert.Equal("150 / 150", GameManager.ins._Target.text);
		// Winning turns the controls off at once, but the success panel only shows about three
		// seconds later.
		Assert.False(Host.controls.enabled);
		Assert.False(GameManager.ins._successPanel.activeSelf);
		Host.Wait(3);
		Assert.True(GameManager.ins._successPanel.activeSelf);
		// Success adds 250 to the saved TotalScore and marks the level completed in the level
		// profile.
		Assert.Equal((saved + 250).ToString(), GameManager.ins.successscore.text);
		Assert.Equal(saved + 250, PlayerPrefs.GetInt("TotalScore"));
		Assert.True(MadLevelProfile.IsCompleted("Level 2"));
	}

	[Fact]
	public void PointsLandTwoSecondsAfterAHitAndOnlyPastTheTargetWin () {
		Host.Start(10);
		Play("Boxes");
		// A hit scores nothing after 1.8 seconds and its 8 points after 2.1, so points land about
		// two seconds after the hit.
		Host.Wait(1.8f);
		Assert.Equal(0, GameManager.ins.BoxesPoints);
		Host.Wait(0.3f);
		Assert.Equal(8, GameManager.ins.BoxesPoints);
		// On level 10 a score of 160 does not win but 161 does, so the score must pass the target.
		// Wait(0) gives the check one frame to run.
		GameManager.ins.BoxesPoints = 160;
		Host.Wait(0);
		Assert.False(GameManager.ins.levelCompleted);
		GameManager.ins.BoxesPoints = 161;
		Host.Wait(0);
		Assert.True(GameManager.ins.levelCompleted);

		Host.Start(15);
		// Start(4) gives levelIndex 3, so level 15 has index 14. Moving the index to 15 shows that
		// five civilians only win while the index matches.
		GameManager.ins.levelIndex = 15;
		GameManager.ins.CivilianCounter = 5;
		Host.Wait(0);
		Assert.False(GameManager.ins.levelCompleted);
	}

	[Fact]
	public void AnAttackScoresTheFirstObjectItReachesThenEnds () {
		Host.Start(2);
		GameObject swing = Attack();
		GameObject second = Host.Thing("StreetLights");
		// Only the first light touched scores. The second stays kinematic, and the swing is
		// destroyed once it has hit.
		Host.Touch(swing, Host.Thing("StreetLights"));
		Host.Touch(swing, second);
		Host.Wait(2.1f);
		Assert.Equal(8, GameManager.ins.StreetLightPoints);
		Assert.True(second.GetComponent<Rigidbody>().isKinematic);
		Assert.True(swing == null);
	}

	[Fact]
	public void AHitObjectNeverScoresTwice () {
		Host.Start(1);
		GameObject car = Host.Thing("Car");
		Host.Touch(Attack(), car);
		Host.Touch(Attack(), car);
		// After the second attack on the car, RotateObjectC is still on and only one 10-point
		// score lands.
		Assert.True(car.GetComponent<RotateObjectC>().enabled);
		GameObject light = Host.Thing("StreetLights");
		// The bear touching the light counts as its hit. Two bear touches and a later attack add
		// just one 8-point score.
		Host.Touch(Host.bear, light);
		Host.Touch(Host.bear, light);
		Host.Touch(Attack(), light);
		Host.Wait(2.1f);
		Assert.Equal(10, GameManager.ins.CarPoints);
		Assert.Equal(8, GameManager.ins.StreetLightPoints);
	}

	[Fact]
	public void ACarKillsTheStandingBearButTheMovingBearKnocksItAway () {
		Host.Start(1);
		// Moving the bear sideways before the car arrives makes the car spin away with its
		// Animation off, and the bear lives.
		Play("move 1 0");
		GameObject car = Host.Thing("Car");
		Host.Touch(Host.bear, car);
		Host.Wait(3.1f);
		Assert.True(car.GetComponent<RotateObjectC>().enabled);
		Assert.False(car.GetComponent<Animation>().enabled);
		Assert.False(Host.bear.GetComponent<StatusC>().dead);
		Assert.False(GameManager.ins._failPanel.activeSelf);
		// With the bear standing still, the same car kills it, and the fail panel shows within 3.1
		// seconds.
		Play("move 0 0");
		Play("Car");
		Host.Wait(3.1f);
		Assert.True(Host.bear.GetComponent<StatusC>().dead);
		Assert.True(GameManager.ins._failPanel.activeSelf);
	}

	[Fact]
	public void TheTimerCountsDownAndFailsOnlyAnIncompleteLevel () {
		Host.Start(3);
		// After 50.5 seconds the clock reads 119 - 50 = 69 seconds, shown as 01:09. The next 73
		// seconds take it past zero.
		Host.Wait(50.5f);
		Assert.Equal("01:09", GaneTimer.ins._timetext.text);
		Host.Wait(73);
		Assert.Equal("00:00", GaneTimer.ins._timetext.text);
		Assert.True(GameManager.ins._failPanel.activeSelf);
		Assert.Equal(PlayerPrefs.GetInt("TotalScore").ToString(), GameManager.ins.failScore.text);

		Host.Start(3);
		// Once the level is complete, the timer still runs down to 00:00 but no longer shows the
		// fail panel.
		GameManager.ins.levelCompleted = true;
		Host.Wait(123);
		Assert.Equal("00:00", GaneTimer.ins._timetext.text);
		Assert.False(GameManager.ins._failPanel.activeSelf);
	}

	[Fact]
	public void PauseHoldsTheGameUntilResume () {
		Host.Start(2);
		Play("press Pause");
		Assert.True(GameManager.ins._pausePanel.activeSelf);
		Assert.False(Host.controls.enabled);
		Assert.False(ConsoliAds.Instance.bannerShown);
		// While paused, five seconds pass and the clock stays at 01:59.
		Host.Wait(5);
		Assert.Equal("01:59", GaneTimer.ins._timetext.text);
		Play("press Resume");
		Assert.False(GameManager.ins._pausePanel.activeSelf);
		Assert.True(Host.controls.enabled);
		Assert.Equal(1, Time.timeScale);

		Play("StreetLights", 19);
		Host.Wait(2.7f);
		// Pausing after a win holds the delayed success panel. It only shows three seconds after
		// Resume.
		GameManager.ins.Pause();
		Host.Wait(5);
		Assert.False(GameManager.ins._successPanel.activeSelf);
		Play("press Resume");
		Host.Wait(3);
		Assert.True(GameManager.ins._successPanel.activeSelf);
	}

	[Fact]
	public void HomeLoadsTheMainMenu () {
		Host.Start(5);
		Play("press Pause");
		Play("press Home");
		Assert.Equal("MainMenu", SceneManager.activeScene);
		// Loading the main menu destroys the level's GameManager, so Unity's null check holds.
		Assert.True(GameManager.ins == null);
	}

	[Fact]
	public void RestartShowsAnInterstitialAndReloadsTheSameLevel () {
		Host.Start(4);
		GameManager before = GameManager.ins;
		Play("press Pause");
		StringWriter output = Output();
		Play("press Restart");
		// A single frame is enough for Restart to log the interstitial and replace the manager.
		// The new one has the same index, 3, for level 4.
		Host.Wait(0);
		Assert.Contains("interstitial", output.ToString());
		Assert.True(before == null);
		Assert.Equal(3, GameManager.ins.levelIndex);
		Assert.False(GameManager.ins._pausePanel.activeSelf);
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void NextLoadsTheNextLevelAfterSuccessButNotAfterTheLast () {
		Host.Start(2);
		Play("StreetLights", 19);
		Host.Wait(6);
		Play("press Next");
		// Next waits more than two seconds before it changes level: after 2 seconds the name is
		// still Level 2, and after 2.3 it is Level 3.
		Host.Wait(2);
		Assert.Equal("Level 2", MadLevel.currentLevelName);
		Host.Wait(0.3f);
		Assert.Equal("Level 3", MadLevel.currentLevelName);
		Assert.Equal(2, GameManager.ins.levelIndex);

		Host.Start(15);
		Play("attack Civilian", 5);
		Host.Wait(3.2f);
		Assert.True(GameManager.ins._successPanel.activeSelf);
		// Level 15 is the last one, so Next leaves it loaded with the success panel up.
		Play("press Next");
		Host.Wait(3);
		Assert.Equal("Level 15", MadLevel.currentLevelName);
		Assert.True(GameManager.ins._successPanel.activeSelf);
	}

	[Fact]
	public void CiviliansLoopTheirWaypointsFleeTheBearAndCountOnceDead () {
		Host.Start(15);
		CivilianController civilian = Host.civilians[0];
		// Only the waypoint at Next counts. Reaching waypoint 1 first leaves Next at 0.
		Host.Touch(civilian.gameObject, civilian.WayPoints[1].gameObject);
		Assert.Equal(0, civilian.Next);
		Host.Touch(civilian.gameObject, civilian.WayPoints[0].gameObject);
		Host.Touch(civilian.gameObject, civilian.WayPoints[1].gameObject);
		Assert.Equal(civilian.WayPoints[2].position, civilian.agent.destination);
		// Reaching the third waypoint wraps Next back to 0 and sends the agent to the first
		// waypoint again.
		Host.Touch(civilian.gameObject, civilian.WayPoints[2].gameObject);
		Assert.Equal(0, civilian.Next);
		Assert.Equal(civilian.WayPoints[0].position, civilian.agent.destination);

		// The three civilians move at 3.5, 2.5 and 1.5.
		Assert.Equal(3.5f, Host.civilians[0].agent.speed);
		Assert.Equal(2.5f, Host.civilians[1].agent.speed);
		Assert.Equal(1.5f, Host.civilians[2].agent.speed);
		civilian.TotalHealth = 15;
		Host.Wait(0);
		// Setting health to 15 shows a half-filled bar.
		Assert.Equal(0.5f, civilian.sc.fillAmount);
		// A dead civilian counts once, plays Die, stops moving and empties its bar.
		Play("attack Civilian");
		Host.Wait(1);
		Assert.Equal(1, GameManager.ins.CivilianCounter);
		Assert.Equal("Die", civilian.anim.state);
		Assert.Equal(0, civilian.agent.speed);
		Assert.Equal(0, civilian.sc.fillAmount);

		GameManager.ins.CivilianCounter = 4;
		// Health set to zero, with no attack, is enough for these civilians to count toward the 5
		// / 5 win.
		Host.civilians[1].TotalHealth = 0;
		Host.civilians[2].TotalHealth = 0;
		Host.Wait(0.1f);
		Assert.Equal("5 / 5", GameManager.ins._Target.text);
		Assert.True(GameManager.ins.levelCompleted);
	}

	[Fact]
	public void TheBearStartsRunningTogglesWalkAndLegsAndShowsItsZoneWithInput () {
		Host.Start(6);
		PlayerAnimationC animation = Host.bear.GetComponent<PlayerAnimationC>();
		CharacterMotorC motor = Host.bear.GetComponent<CharacterMotorC>();
		GameObject zone = Host.bear.transform.Find("ZoneBasic").gameObject;
		// The bear starts running, with forward speed 8. Pressing Run switches to walking, with
		// sideways speed 4.
		Assert.Equal(8, motor.movement.maxForwardSpeed);
		Assert.Equal("Run", animation.run.name);
		Play("press Run");
		Assert.Equal(4, motor.movement.maxSidewaysSpeed);
		Assert.Equal("Walk", animation.left.name);
		// Each press of Legs toggles the idle between two and four legs.
		Play("press Legs");
		Assert.Equal("Idle2Legs", animation.idle.name);
		Play("press Legs");
		Assert.Equal("Idle4Legs", animation.idle.name);
		Assert.False(zone.activeSelf);
		// ZoneBasic shows only while the move input is non-zero.
		Play("move 0 1");
		Assert.True(zone.activeSelf);
		Play("move 0 0");
		Assert.False(zone.activeSelf);
	}

	[Fact]
	public void AButtonAnswersOnlyALeftPressWhileInteractable () {
		Host.Start(7);
		AnimatedButton pause = Host.buttons["Pause"];
		PointerEventData press = new PointerEventData();
		press.button = PointerEventData.InputButton.Right;
		// A right press, and a left press while not interactable, both do nothing: no trigger is
		// set and the panel stays shut.
		pause.OnPointerDown(press);
		press.button = PointerEventData.InputButton.Left;
		pause.interactable = false;
		pause.OnPointerDown(press);
		Host.Wait(0.2f);
		Assert.Null(pause.GetComponent<Animator>().trigger);
		Assert.False(GameManager.ins._pausePanel.activeSelf);
		pause.interactable = true;
		pause.OnPointerDown(press);
		Assert.Equal("Pressed", pause.GetComponent<Animator>().trigger);
		// The Pressed trigger fires at once, but the button's action runs between 0.05 and 0.1
		// seconds later.
		Host.Wait(0.05f);
		Assert.False(GameManager.ins._pausePanel.activeSelf);
		Host.Wait(0.05f);
		Assert.True(GameManager.ins._pausePanel.activeSelf);
	}

	[Fact]
	public void TheRunButtonAlternatesItsColor () {
		Host.Start(8);
		ColorSwapper swapper = Host.buttons["Run"].GetComponent<ColorSwapper>();
		Image image = swapper.GetComponent<Image>();
		// Each press of Run swaps the button between its disabled and enabled colours.
		Play("press Run");
		Assert.Equal(swapper.disabledColor, image.color);
		Play("press Run");
		Assert.Equal(swapper.enabledColor, image.color);
	}

	[Fact]
	public void TheWallEffectShowsItsParticleThenGoes () {
		Host.Start(3);
		GameObject prefab = Host.attack.GetComponent<Meleeattack>()._WallPartical;
		GameObject effect = Object.Instantiate(prefab, Vector3.zero, Quaternion.identity);
		GameObject particle = effect.transform.Find("Particle").gameObject;
		Assert.Same(particle, effect.GetComponent<TrigActive>()._Partical);
		// The particle turns on between 0.1 and 0.3 seconds on the spawned copy only. The prefab's
		// particle stays off, and the effect is gone by 1.3 seconds.
		Host.Wait(0.1f);
		Assert.False(particle.activeSelf);
		Host.Wait(0.2f);
		Assert.True(particle.activeSelf);
		Assert.False(prefab.transform.Find("Particle").gameObject.activeSelf);
		Host.Wait(1);
		Assert.True(effect == null);
	}

	[Fact]
	public void TheHydrantEffectTipsFadesItsLightAndRandomizesItsPitch () {
		Host.Start(14);
		GameObject effect = Object.Instantiate(Host.attack.GetComponent<Meleeattack>()._hydrantpartical, Vector3.zero, Quaternion.identity);
		Host.Wait(0.1f);
		// Tipped up by setRtation, then 9 degrees about its own Y by ETFXRotation.
		Near(new Vector3((float)Math.Sin(Math.PI / 20), (float)Math.Cos(Math.PI / 20), 0), effect.transform.forward);
		// At 0.1 seconds the light is still near 1. By 0.3 seconds the Light component has been
		// removed.
		Assert.InRange(effect.GetComponent<Light>().intensity, 0.99f, 1.01f);
		float pitch = effect.GetComponent<AudioSource>().pitch;
		// Pitch is drawn between 0.9 and 1.1 and is not left at 1.
		Assert.InRange(pitch, 0.9f, 1.1f);
		Assert.NotEqual(1, pitch);
		Host.Wait(0.2f);
		Assert.Null(effect.GetComponent<Light>());
	}

	[Fact]
	public void EffectsRotateLocallyOrInTheWorldAndTellOfAMissingLight () {
		Host.Start(14);
		GameObject spinner = new GameObject("Spinner");
		spinner.transform.rotation = Quaternion.Euler(new Vector3(90, 0, 0));
		ETFXRotation rotation = spinner.AddComponent<ETFXRotation>();
		rotation.rotateVector = new Vector3(0, 90, 0);
		// rotateVector is in degrees per second. Turning 90 degrees about local Y takes the
		// forward vector from straight down to +X.
		Host.Wait(1);
		Near(new Vector3(1, 0, 0), spinner.transform.forward);
		rotation.rotateSpace = ETFXRotation.spaceEnum.World;
		Host.Wait(1);
		// In world space the same 90 degrees about world Y takes +X to -Z.
		Near(new Vector3(0, 0, -1), spinner.transform.forward);

		StringWriter output = Output();
		// A fade with no Light logs a message naming its object.
		new GameObject("Dark").AddComponent<ETFXLightFade>();
		Host.Wait(0);
		Assert.Contains("No light object found on Dark", output.ToString());
	}
}
