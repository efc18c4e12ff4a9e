/*
 * Plays the first level through the same command interface and checks the vehicle's physics,
 * input, HUD, camera, scoring and scene flow. Level1 clears preferences, starts the program and
 * walks the menus into level 1, so the door and patient intro is still running; Drive also skips
 * that intro, so driving tests begin with control. Short getters look up the ambulance, its wheels
 * and the game manager on every use, so they still work after a scene reload. Victory jumps
 * straight to the victory state of any level without driving there.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RoadTests
{
	/// <summary>
	/// Holding W for 3 s and then waiting 4 s is enough to reach the goal of level 1 and win.
	/// </summary>
	static readonly string[] Win = { "hold W", "wait 3", "free W", "wait 4" };
	/// <summary>
	/// Leaves the victory window for level selection and starts level 1 again with the intro
	/// skipped.
	/// </summary>
	static readonly string[] Replay = { "click ButtonBackToMenu", "click ButtonLevel1", "click ButtonSkipAnim" };

	static void Do(params string[] commands)
	{
		foreach (string c in commands)
		{
			Program.Execute(c);
		}
	}

	static void Level1(params string[] commands)
	{
		PlayerPrefs.DeleteAll();
		Program.Start();
		Do("click ButtonPlay", "click ButtonAccept", "click ButtonLevel1");
		Do(commands);
	}

	static void Drive(params string[] commands)
	{
		Level1(commands.Prepend("click ButtonSkipAnim").ToArray());
	}

	/// <summary>
	/// Each short wait gives the loaded scene one step to set up before the state push, and the
	/// victory window one step to appear after it.
	/// </summary>
	static void Victory(int level)
	{
		Game.LoadLevel(level);
		Do("wait 0.02");
		Game.stateManager.PushState(Game.gameStates.victory);
		Do("wait 0.02");
	}

	static GameManager Game => GameManager.Instance;
	/// <summary>
	/// Read fresh each time, since every command can change the current state.
	/// </summary>
	static GameState State => Game.stateManager.GetCurrentState();
	static GameObject Obj(string name) => GameObject.Find(name);
	static Transform Amb => Obj("Ambulance").transform;
	static PlayerVehicle Car => Obj("Ambulance").GetComponent<PlayerVehicle>();
	static Rigidbody Body => Obj("Ambulance").rigidbody;
	static WheelCollider FL => Car.FrontLeftWheel;
	static bool Said(string line) => Engine.output.Contains(line);
	/// <summary>
	/// True only when the first object is active and the second is not found.
	/// </summary>
	static bool Shows(string on, string off) => Obj(on) && !Obj(off);
	static string Text(string name) => Obj(name).GetComponent<UILabel>().text;
	/// <summary>
	/// Converts revolutions per minute into units per second for a radius of 0.4: 1500 gives 1500 ×
	/// 2π × 0.4 / 60 ≈ 62.8.
	/// </summary>
	static float Rpm(float rpm) => rpm * 2 * Mathf.PI * 0.4f / 60;
	/// <summary>
	/// Sums the magnitudes of the x and y parts of the camera rotation quaternion; with no shake
	/// and no pitch or yaw both are near 0.
	/// </summary>
	static float Jitter() => Mathf.Abs(Camera.main.transform.rotation.x) + Mathf.Abs(Camera.main.transform.rotation.y);
	/// <summary>
	/// The actual vector is the failure message, so a failed check shows where the object really
	/// was.
	/// </summary>
	static void Near(Vector3 expected, Vector3 actual, float within = 0.01f) => Assert.True(Vector3.Distance(expected, actual) <= within, actual + "");

	[Fact]
	public void Job10_IntroOpensDoorsLoadsPatientAndSkips()
	{
		Level1("wait 0.1");
		Transform cam = Camera.main.transform;
		Assert.True(Said("Animator Doors: DoorsOpen"));
		Near(Obj("PatientHolder").transform.position, Obj("Patient(Clone)").transform.position);
		Near(Obj("CameraOpenDoor").transform.position, cam.position);
		Do("wait 1");
		Near(Obj("CameraLoadPatient").transform.position, cam.position);
		Do("click ButtonSkipAnim");
		// Skipping removes the skip button and the patient and closes the doors at once.
		Assert.True(!Obj("ButtonSkipAnim") && !Obj("Patient(Clone)") && Said("Animator Doors: DoorsClose"));
		Do("wait 0.6");
		Near(new Vector3(0, 6, -10), cam.position);
	}

	[Fact]
	public void IntroEndsByItselfAt401()
	{
		Level1("wait 3.9");
		// The intro has not closed the doors at 3.9 s but has by 4.1 s.
		Assert.False(Said("Animator Doors: DoorsClose"));
		Do("wait 0.2");
		Assert.True(!Obj("ButtonSkipAnim") && !Obj("Patient(Clone)") && Said("Animator Doors: DoorsClose"));
	}

	[Fact]
	public void Job11_KeysDriveForwardAndReverse()
	{
		Drive("hold W", "wait 0.5");
		// Holding W gives the front wheels a motor torque of 30 and moves the body forward along
		// z.
		Assert.True(FL.motorTorque == 30 && Body.velocity.z > 1);
		Assert.True(Said("Sound: sfx_engineStart volume 1") && Said("Sound: sfx_running (loop) volume 1"));
		Do("free W", "wait 0.06");
		// Acceleration lasts briefly after W is released: still on after 0.06 s, off after 0.16 s.
		Assert.True(Game.accelerating);
		Do("wait 0.1");
		Assert.True(!Game.accelerating && FL.motorTorque == 0);
		Do("hold S", "wait 2");
		Assert.Equal(-30, FL.motorTorque);
		Assert.True(Body.velocity.z < 0 && Said("Sound: sfx_reverse (loop) volume 1"));
		Do("free S", "hold W", "wait 0.1");
		Assert.True(Said("Sound stopped: sfx_reverse"));
		GameObject first = new GameObject("First"), last = new GameObject("Last");
		Car.AddPassenger(first);
		Car.AddPassenger(last);
		// Passengers come out last in, first out, then null once none are left.
		Assert.True(Car.GetPassenger() == last && Car.GetPassenger() == first && Car.GetPassenger() == null);
	}

	[Fact]
	public void PedalButtonsAndAutoAccelerate()
	{
		Drive("press Accelerator", "wait 0.5");
		Assert.True(Game.accelerating && Body.velocity.z > 0);
		Do("release Accelerator", "wait 0.2", "press Brake", "wait 0.1", "release Brake", "wait 0.06");
		// The brake pedal behaves like the key: reversing still holds 0.06 s after release and
		// ends within 0.16 s.
		Assert.True(Game.reversing && !Game.accelerating);
		Do("wait 0.1");
		Assert.False(Game.reversing);
		Do("click AutoAccelerate", "wait 1");
		Assert.True(Game.accelerating && FL.motorTorque > 0);
		Do("click AutoAccelerate", "wait 0.2");
		Assert.False(Game.accelerating);
	}

	[Fact]
	public void GearsShiftByEngineRpmAndTorqueCutsOver1500WheelRpm()
	{
		Drive();
		// The speeds are applied in sequence on the same car, so each gear read also depends on
		// the gear the previous step left; 300 stays in gear 1 but the next 400 drops to 0.
		int[] gears = new[] { 1100f, 1600f, 600f, 300f, 400f }.Select(rpm =>
		{
			Body.velocity = new Vector3(0, 0, Rpm(rpm));
			Do("wait 0.02");
			return Car.CurrentGear;
		}).ToArray();
		Assert.Equal(new[] { 1, 2, 1, 1, 0 }, gears);
		Do("hold W");
		Body.velocity = new Vector3(0, 0, Rpm(1600));
		Do("wait 0.02");
		// Above 1500 wheel rpm the motor torque is cut to 0; at 1400 it comes back, at 60 here
		// rather than the 30 seen from standstill.
		Assert.Equal(0, FL.motorTorque);
		Body.velocity = new Vector3(0, 0, Rpm(1400));
		Do("wait 0.02");
		Assert.Equal(60, FL.motorTorque);
	}

	[Fact]
	public void BrakeRoutineReleaseAndFullStop()
	{
		Drive();
		Body.velocity = new Vector3(0, 0, 10);
		Do("send Ambulance PressBrake");
		// PressBrake acts within the same command: speed falls from 10 to below 3 and brake torque
		// rises above 10.
		Assert.True(Body.velocity.z < 3 && FL.brakeTorque > 10);
		Do("send Ambulance ReleaseBrake");
		// Releasing leaves a resting brake torque of 10, which lets speed stay above 9 for 0.1 s.
		Assert.Equal(10, FL.brakeTorque);
		Body.velocity = new Vector3(0, 0, 10);
		Do("wait 0.1");
		Assert.True(Body.velocity.z > 9);
		Do("send Ambulance PressBrake", "wait 1");
		Assert.True(Body.velocity.magnitude == 0 && Car.FrontRightWheel.brakeTorque == 10);
		Car.CurrentGear = 2;
		Do("send Ambulance FullStop");
		// FullStop puts 1000 on the front wheels only, keeps 10 on the rear ones and sets the gear
		// to 0.
		Assert.True(FL.brakeTorque == 1000 && Car.RearLeftWheel.brakeTorque == 10 && Car.CurrentGear == 0);
	}

	[Fact]
	public void Job12_SteeringWheelTurnsFrontWheelsAndReturns()
	{
		Drive("press SteeringWheel", "drag SteeringWheel 100 0");
		// A 100 drag turns the wheel by 25; the front steer angle is then minus that divided by
		// 40, -0.625, and the rear wheels do not steer.
		Assert.Equal(25, Game.acumWheelRotation, 3);
		Assert.Equal(25, Obj("SteeringWheel").transform.localEulerAngles.z, 2);
		Assert.Equal(-0.625f, FL.steerAngle, 3);
		Assert.Equal(0, Car.RearLeftWheel.steerAngle);
		Do("release SteeringWheel", "wait 0.6");
		Assert.Equal(0, Game.acumWheelRotation, 2);
	}

	[Fact]
	public void SteeringKeysStayWithinLimitAndRearWheelsSteerBackwards()
	{
		Drive("hold A", "wait 1");
		// One second of A reaches 712.5, and the same ratio gives -17.8125 at the front wheels.
		Assert.Equal(712.5f, Game.acumWheelRotation, 2);
		Assert.Equal(-17.8125f, FL.steerAngle, 3);
		Body.velocity = new Vector3(0, 0, -2);
		// Once the car moves backward the front wheels straighten and the rear ones take the
		// opposite angle, +17.8125.
		Do("wait 0.04");
		Assert.Equal(0, FL.steerAngle);
		Assert.Equal(17.8125f, Car.RearRightWheel.steerAngle, 3);
		Do("free A", "hold D", "wait 1");
		// From +712.5, one second of D must land between -720 and -690.
		Assert.InRange(Game.acumWheelRotation, -720, -690);
	}

	[Fact]
	public void Job13_ShiftBoxClickTogglesGear()
	{
		Level1();
		int shifts = 0;
		// Counts every gear shift event raised by the button, including one that leaves the gear
		// unchanged.
		Obj("ButtonShiftBox").GetComponent<ButtonShiftBox>().OnGearShift += () => shifts++;
		Do("click ButtonShiftBox");
		Assert.True(Game.currentGear == 1 && Shows("GearReverse", "GearForward"));
		Do("click ButtonShiftBox");
		Assert.True(Game.currentGear == 0 && Shows("GearForward", "GearReverse"));
		Assert.Equal(2, shifts);
	}

	[Fact]
	public void KeysOneAndTwoSelectGearsOtherGearsStay()
	{
		Level1("hold Alpha2", "free Alpha2");
		Assert.True(Game.currentGear == 1 && Shows("GearReverse", "GearForward"));
		Do("hold Alpha1", "free Alpha1");
		Assert.True(Game.currentGear == 0 && Shows("GearForward", "GearReverse"));
		int shifts = 0;
		Obj("ButtonShiftBox").GetComponent<ButtonShiftBox>().OnGearShift += () => shifts++;
		Game.currentGear = 2;
		Do("click ButtonShiftBox");
		// From gear 2 a click raises the event once but keeps the gear, and the indicator shows
		// forward.
		Assert.True(Game.currentGear == 2 && Shows("GearForward", "GearReverse") && shifts == 1);
	}

	[Fact]
	public void Job14_HudShowsTimeSpeedAndGoal()
	{
		Level1("wait 0.1");
		Assert.DoesNotContain(":60", Text("Timer"));
		// The radar marker sits at the goal's z of 18 scaled by 0.024, and the arrow points from
		// the camera toward (0, 0, 18).
		Near(new Vector3(0, 18 * 0.024f, 0), Obj("RadarMarker").transform.localPosition);
		Near((new Vector3(0, 0, 18) - Camera.main.transform.position).normalized, Obj("PointerArrow").transform.forward);
		Assert.True(Shows("GoalRing", "GoalLand"));
		Do("click ButtonSkipAnim", "hold W", "wait 1", "free W", "wait 0.2");
		Assert.Equal("TIME 01:54", Text("Timer"));
		Body.velocity = new Vector3(0, 0, 30);
		Do("click ButtonPause", "wait 1");
		// The speedometer shows m/s times 3.6: 30 gives 108 km/h. The timer still reads 01:54
		// after one paused second, so pause stops it.
		Assert.Equal("108km/h", Text("Speedometer"));
		Assert.Equal("TIME 01:54", Text("Timer"));
	}

	[Fact]
	public void Job15_CameraFollowsAndSwitchIsKept()
	{
		Drive("hold W", "wait 2", "free W", "click ButtonSwitchCamera");
		Transform cam = Camera.main.transform;
		// Camera index 1 is the inside view: the main camera is parented to the ambulance.
		Assert.True(Game.GetCurrentCameraIndex() == 1 && cam.parent == Amb);
		Near(Obj("CameraInside").transform.position, cam.position);
		Do("click ButtonSwitchCamera", "wait 0.1");
		// Switching back gives a follow view about (0, 5, -10) from the ambulance, within 0.2.
		Near(Amb.position + new Vector3(0, 5, -10), cam.position, 0.2f);
		Do("click ButtonSwitchCamera", "click ButtonPause", "click ButtonRetry", "wait 5");
		cam = Camera.main.transform;
		// After a retry reloads the level, the inside view chosen before is kept: parented to the
		// ambulance with no follow target.
		Assert.True(cam.parent == Amb && !cam.GetComponent<SmoothFollow>().target);
	}

	[Fact]
	public void CameraShakeFadesAndYawLags()
	{
		Drive("wait 0.6", "send Main Camera CameraShake");
		Assert.True(Jitter() > 1e-4f);
		Do("wait 3");
		Assert.True(Jitter() < 1e-4f);
		Do("hold W", "hold D", "wait 2");
		// While turning right, the camera yaw stays at least 1 degree behind the ambulance's.
		Assert.InRange(Camera.main.transform.eulerAngles.y, 1, Amb.eulerAngles.y - 1);
	}

	[Fact]
	public void Job16_CheckPointCountsOnce()
	{
		Drive("hold W", "wait 3");
		// Driving through the checkpoint counts it once, plays its sound once and removes it.
		Assert.Equal(1, Amb.GetComponent<Vehicle>().GetCheckPointCount());
		Assert.Single(Engine.output, "Sound: sfx_checkpoint volume 1");
		Assert.Null(Obj("CheckPoint"));
	}

	[Fact]
	public void Job17_WinShowsVictoryAndSavesScore()
	{
		Drive(Win);
		Assert.True(State == Game.gameStates.victory && Body.velocity.magnitude == 0);
		Assert.True(Shows("WindowVictory(Clone)", "PopupRateMe(Clone)") && Obj("Medal1") && Obj("Medal2") && Obj("Medal3"));
		// A win at normal pace scores 3 medals for level index 0 and unlocks level 2.
		Assert.True(PlayerPrefs.GetInt("levelScore0") == 3 && PlayerPrefs.GetInt("currentUnlockedLevel") == 2);
	}

	[Fact]
	public void MedalsByTimeAndScoreNeverLowered()
	{
		Drive();
		// With 70 s already elapsed the win earns 2 medals; with 100 s it earns 1, but the saved
		// score stays at 2 because a lower score never replaces a higher one.
		Game.SetElapsedTime(70);
		Do(Win);
		Assert.True(Shows("Medal2", "Medal3"));
		Assert.Equal(2, PlayerPrefs.GetInt("levelScore0"));
		Do(Replay);
		Game.SetElapsedTime(100);
		Do(Win);
		Assert.True(Shows("Medal1", "Medal2") && !Obj("Medal3"));
		Assert.Equal(2, PlayerPrefs.GetInt("levelScore0"));
		Do(Replay);
		Do(Win);
		Assert.Equal(3, PlayerPrefs.GetInt("levelScore0"));
	}

	[Fact]
	public void RateMeOnceAfterLevel12()
	{
		PlayerPrefs.DeleteAll();
		Program.Start();
		Victory(12);
		// The first victory on level 12 shows the rate popup and saves that it was shown, so a
		// second victory does not show it until the static flag is cleared.
		Assert.Equal(1, PlayerPrefs.GetInt("rateMeShown"));
		Do("click PopupRateMeNo");
		Assert.True(Said("Analytics event: Rate Screen: No") && !Obj("PopupRateMe(Clone)"));
		Victory(12);
		Assert.Null(Obj("PopupRateMe(Clone)"));
		PlayerInfo.rateMeShown = false;
		Victory(12);
		Do("click PopupRateMeYes");
		Assert.True(Said("Analytics event: Rate Screen: Yes") && !Obj("PopupRateMe(Clone)"));
		Assert.True(Said("Open URL: market://details?id=com.example.drivingsim"));
	}

	[Fact]
	public void Job18_CrashShowsFailure()
	{
		Drive("hold W", "hold D");
		// Waits in 0.02 s steps, up to 500 steps or 10 s, for the crash sound; the loop stops at
		// the first step that logs it.
		for (int i = 0; i < 500 && !Said("Sound: sfx_crash volume 1"); i++)
		{
			Do("wait 0.02");
		}
		Assert.NotNull(Obj("fxCrash"));
		Do("wait 0.6");
		Assert.True(State == Game.gameStates.defeat && Shows("TextCrash", "TextTimeOut"));
	}

	[Fact]
	public void OnlyObstaclesCrashAndTimeOutShowsItsText()
	{
		Drive();
		// This spot has no obstacle, so a second there must not crash.
		Amb.position = new Vector3(22, 1, 6);
		Do("wait 1");
		Assert.True(!Said("Sound: sfx_crash volume 1") && State == Game.gameStates.actionPhase);
		// 119.9 s plus 0.2 s passes the time limit, ending in defeat with the timeout text and a
		// timer of zero.
		Game.SetElapsedTime(119.9f);
		Do("wait 0.2");
		Assert.True(State == Game.gameStates.defeat && Shows("TextTimeOut", "TextCrash"));
		Assert.Equal("TIME 00:00", Text("Timer"));
	}

	[Fact]
	public void Job19_PauseResumeRetryAndBackToMenu()
	{
		Drive("hold W", "wait 1", "free W", "click ButtonPause");
		Assert.True(Time.timeScale == 0 && Obj("WindowPause(Clone)"));
		Do("click ButtonResume");
		Assert.True(Time.timeScale == 1 && !Obj("WindowPause(Clone)") && State == Game.gameStates.actionPhase);
		Do("click ButtonPause", "click ButtonBackToMenu");
		Assert.True(Said("Sound stopped: sfx_running") && Obj("WindowLevelSelection(Clone)") && Time.timeScale == 1);
		Do("click ButtonLevel1", "wait 1", "click ButtonPause", "click ButtonRetry", "wait 0.1");
		// Level1 loads three times: the first entry, choosing it again from level selection and
		// the retry.
		Assert.Equal(3, Engine.output.Count(l => l == "Scene loaded: Level1"));
		Assert.True(Time.timeScale == 1 && Game.GetElapsedTime() < 0.2f);
	}

	[Fact]
	public void AfterWinPauseIsOffAndNextLevelLoads()
	{
		Drive(Win);
		Do("click ButtonPause");
		// After a win the pause button opens no pause window.
		Assert.Null(Obj("WindowPause(Clone)"));
		Do("click ButtonNextLevel");
		Assert.Equal("Level2", Application.loadedLevelName);
		Victory(20);
		Do("click ButtonNextLevel");
		// After level 20, next level returns to the main menu's level selection.
		Assert.True(Application.loadedLevelName == "MainMenu" && Obj("WindowLevelSelection(Clone)"));
	}

	[Fact]
	public void Job20_TrafficAndProps()
	{
		Drive("hold W");
		Transform tractor = Obj("Tractor").transform, rock = Obj("Rock").transform, ai = Obj("AICar1").transform;
		float yaw = tractor.eulerAngles.y;
		Do("wait 1");
		// The tractor's yaw is taken mod 360 so a turn across 0 still compares; 57.3 degrees in 1
		// s is about one radian per second.
		Assert.Equal(57.3f, (yaw - tractor.eulerAngles.y + 360) % 360, 1);
		Assert.Same(tractor, rock.parent);
		Do("wait 1", "free W");
		ObstacleVehicle stopper = Obj("ObstacleVehicle1").GetComponent<ObstacleVehicle>();
		Assert.True(stopper.isActivated && Obj("ObstacleVehicle2").rigidbody.velocity.z > 1 && !rock.parent);
		Vector3 dropped = rock.position;
		bool[] visited = new bool[4];
		// 1500 steps of 0.02 s give the AI car 30 s; step i checks waypoint i mod 4 + 1 and marks
		// it reached within 3 units.
		for (int i = 0; i < 1500; i++)
		{
			Do("wait 0.02");
			visited[i % 4] |= Vector3.Distance(Obj("WayPoint" + (i % 4 + 1)).transform.position, ai.position) < 3;
		}
		Assert.True(visited.All(v => v) && rock.position.Equals(dropped));
		// A waypoint with no connection logs a warning that ends with its object name.
		new GameObject("Lone").AddComponent<WayPoint>();
		Assert.Contains(Engine.output, l => l.StartsWith("This waypoint is not connected") && l.EndsWith("(Lone)"));
		Assert.False(stopper.isActivated);
		Assert.InRange(stopper.transform.position.z, 3, 5);
	}

	[Fact]
	public void Job21_WheelsSitSpinSlipAndLoseGround()
	{
		Drive("hold W", "wait 1", "free W");
		WheelAlignScript wheel = Obj("WheelFrontLeft").GetComponent<WheelAlignScript>();
		// The wheel sits at height 0.4 and spins while the car drives; only sideways speed leaves
		// a slip mark.
		Assert.Equal(0.4f, wheel.transform.position.y, 3);
		Assert.True(wheel.RotationValue > 0 && Body.velocity.y == 0 && !Obj("SlipMark(Clone)"));
		Body.velocity = new Vector3(3, 0, 0);
		Do("wait 0.02");
		Assert.NotNull(Obj("SlipMark(Clone)"));
		int lost = 0;
		wheel.OnLoseGround += () => lost++;
		Amb.position += new Vector3(0, 5, 0);
		Do("wait 0.02");
		Assert.Equal(1, lost);
		// Lifting the car by 5 raises the lost-ground event once, and the wheel ends at 5.3, not
		// 0.4 + 5.
		Assert.Equal(5.3f, wheel.transform.position.y, 2);
	}

	[Fact]
	public void AntiRollBarPushesByTravelDifference()
	{
		// Runs without skipping the intro; the position is set directly before a single physics
		// step.
		Level1();
		Amb.position = new Vector3(30.9f, 2.5f, 63.6f);
		Do("wait 0.02");
		// left wheel on the mound (travel 0.75), right one in the air (1)
		Assert.Equal(1.25f, Body.velocity.y, 3);
	}
}
