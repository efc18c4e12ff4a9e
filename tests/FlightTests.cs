using System.Linq;
using UnityEngine;
using Xunit;

public class FlightTests
{
	private static void Run(params string[] lines)
	{
		foreach (string line in lines)
		{
			Program.Execute(line);
		}
	}

	// A fresh player put straight into a level (the menu keeps it locked), intro skipped.
	private static GameObject Level(int level)
	{
		PlayerPrefs.DeleteAll();
		Program.Start();
		GameManager.Instance.LoadLevel(level);
		Run("wait 0.1", "click ButtonSkipAnim");
		return GameObject.Find("Plane");
	}

	private static GameObject Find(string name)
	{
		return GameObject.Find(name);
	}

	private static bool Logged(string line)
	{
		return Engine.output.Contains(line);
	}

	private static bool GearUp()
	{
		string last = Engine.output.LastOrDefault(l => l.StartsWith("Animation LandingGear: subidaDeRuedas"));
		return last != null && last.EndsWith(" speed 1");
	}

	private static void Put(GameObject plane, float y, float z = 0)
	{
		plane.transform.position = new Vector3(0, y, z);
		plane.GetComponent<Rigidbody>().velocity = Vector3.zero;
	}

	private static float Cruise(int dy, out float handle)
	{
		GameObject plane = Level(12);
		Run("drag Throttle 0 " + dy, "wait 3");
		handle = Find("Throttle").transform.localPosition.y;
		return plane.GetComponent<Rigidbody>().velocity.z;
	}

	[Fact]
	public void Job22_PlaneRollsOnThrottleAndTurnsWithKeys()
	{
		GameObject plane = Level(2);
		Run("drag Throttle 0 130", "wait 2");
		Assert.True(plane.GetComponent<Rigidbody>().velocity.z > 5);
		Assert.NotEqual(0, Find("Rotor").transform.localEulerAngles.z);
		Assert.True(plane.GetComponent<PlaneMovement>().earthbound);
		Assert.True(Logged("Sound: sfx_takeOffStart volume 1"));
		Run("hold W", "wait 0.5");
		Assert.InRange(plane.transform.eulerAngles.x, 1, 20);
		Run("free W", "hold LeftArrow", "wait 0.5");
		Assert.InRange(plane.transform.eulerAngles.y, 340, 359.9f);
		Run("free LeftArrow", "wait 4");
		Assert.True(Logged("Sound: sfx_takeOffLoop (loop) volume 1"));
	}

	[Fact]
	public void FlightClimbsTurnsAndBanks_AltitudeShowsMetres()
	{
		GameObject plane = Level(12);
		UILabel altitude = Find("Altitude").GetComponent<UILabel>();
		Run("hold S", "wait 2");
		Assert.InRange(plane.transform.eulerAngles.x, 340, 359);
		Assert.True(plane.transform.position.y > LevelScene.FlyingStart.y + 1);
		Assert.Equal(Mathf.Round(plane.transform.position.y) + "m", altitude.text);
		Run("free S", "hold RightArrow", "wait 1", "free RightArrow");
		Assert.InRange(plane.transform.eulerAngles.y, 1, 20);
		Run("drag Stick -60 60");
		Assert.InRange(plane.transform.eulerAngles.x, 1, 20);
		Assert.InRange(plane.transform.eulerAngles.z, 1, 40);
		Assert.True(Logged("Sound: sfx_takeOffLoop (loop) volume 1"));
	}

	[Fact]
	public void Job23_EffectsPlayParentedOrInPlaceAndExpire()
	{
		GameObject plane = Level(2);
		GameObject fx = GameManager.Instance.prefabs.fxCrash;
		GameObject goal = Find("Goal");
		Assert.Equal(1, EffectManager.PlayUnparentedEffect(fx, goal));
		GameObject effect = Find("fxCrash");
		Assert.Null(effect.transform.parent);
		Assert.Equal(goal.transform.position, effect.transform.position);
		Assert.False(EffectManager.IsEffectPlaying(fx, goal));
		Run("wait 1.1");
		Assert.Null(Find("fxCrash"));
		EffectManager.PlayUnparentedEffect(fx, new Vector3(5, 1, 5));
		Assert.Equal(new Vector3(5, 1, 5), Find("fxCrash").transform.position);
		Assert.Equal(1, EffectManager.PlayEffect(fx, plane, 0.3f));
		Assert.True(EffectManager.IsEffectPlaying(fx, plane));
		Run("wait 0.4");
		Assert.False(EffectManager.IsEffectPlaying(fx, plane));
		Run("wait 0.7");
		Assert.Null(Find("fxCrash"));
		EffectManager.PlayEffect(fx, plane, 0, true);
		Run("wait 2");
		Assert.True(EffectManager.IsEffectPlaying(fx, plane));
		Assert.Same(plane.transform, Find("fxCrash").transform.parent);
	}

	[Fact]
	public void LandingGearFollowsHeightOfTheLevel()
	{
		// The gear measures the height from the runway's top, 0.1 above the plane.
		float height = LevelScene.RunwayTop - 0.1f + 4.9f;
		GameObject plane = Level(2);
		Put(plane, height);
		Run("wait 0.2");
		Assert.True(GearUp());
		Put(plane, LevelScene.PlaneRestY);
		Run("wait 0.2");
		Assert.True(Logged("Animation LandingGear: subidaDeRuedas speed -1"));
		plane = Level(16);
		Put(plane, height);
		Run("wait 0.2");
		Assert.False(GearUp());
	}

	[Fact]
	public void ThrottleRangeStartsAtZeroOnGroundAndIsCentredInFlight()
	{
		GameObject plane = Level(2);
		Run("drag Throttle 0 -130", "wait 1");
		Assert.Equal(-3, Find("Throttle").transform.localPosition.y, 3);
		Assert.Equal(0, plane.GetComponent<Rigidbody>().velocity.magnitude);
		Assert.False(Logged("Sound: sfx_takeOffStart volume 1"));
		Run("drag Throttle 0 300");
		Assert.InRange(Find("Throttle").transform.localPosition.y + 3, 100, 138);
		float low = Cruise(-130, out float down);
		float mid = Cruise(0, out float centre);
		float high = Cruise(130, out float up);
		Assert.InRange(down + 3, -69, -50);
		Assert.Equal(-3, centre, 3);
		Assert.InRange(up + 3, 50, 69);
		Assert.True(low < mid && mid < high);
	}

	[Fact]
	public void ArrowKeyMovesThrottle()
	{
		// The throttle handle sets the throttle every step, so a held key only nudges it.
		GameObject plane = Level(2);
		Run("hold UpArrow", "wait 3");
		Assert.True(Logged("Sound: sfx_takeOffStart volume 1"));
		Assert.True(plane.GetComponent<Rigidbody>().velocity.z > 0.1f);
	}

	[Fact]
	public void AirfieldIsWonOnTheGoalBelowFiveUnitsOnly()
	{
		Level(2);
		Run("drag Throttle 0 1", "wait 40");
		Assert.NotNull(Find("WindowVictory(Clone)"));
		GameObject plane = Level(2);
		Run("drag Throttle 0 3", "wait 30");
		Assert.True(plane.transform.position.z > LevelScene.RunwayGoalZ);
		Assert.Null(Find("WindowVictory(Clone)"));
	}

	// Runs frames until the plane's earthbound flag turns to the value, at most for the seconds given.
	private static void Until(PlaneMovement plane, bool earthbound, float seconds)
	{
		for (float t = 0; plane.earthbound != earthbound && t < seconds; t += 0.02f)
		{
			Run("wait 0.02");
		}
		Assert.Equal(earthbound, plane.earthbound);
	}

	// Whether the camera shakes in the next frames: SmoothFollow's shake adds to the raw components of its
	// rotation, which is then no longer of unit length.
	private static bool Shakes(int frames)
	{
		bool shook = false;
		for (int i = 0; i < frames; i++)
		{
			Run("wait 0.02");
			Quaternion r = Camera.main.transform.rotation;
			shook |= Mathf.Abs(r.x * r.x + r.y * r.y + r.z * r.z + r.w * r.w - 1) > 1e-6f;
		}
		return shook;
	}

	[Fact]
	public void FlyingStartLandsOnRunwayLeavesItAgainAndIsWon()
	{
		PlaneMovement plane = Level(12).GetComponent<PlaneMovement>();
		Run("drag Throttle 0 -76", "wait 3", "hold W", "wait 4", "free W");
		Assert.False(plane.earthbound);
		Until(plane, true, 10);
		Assert.False(Shakes(4));
		Assert.True(Shakes(4));
		Run("wait 1", "hold S");
		Until(plane, false, 5);
		Run("free S", "hold W", "wait 2.5", "free W");
		Until(plane, true, 10);
		Run("wait 60");
		Assert.NotNull(Find("WindowVictory(Clone)"));
		Assert.Null(Find("WindowFailure(Clone)"));
	}

	[Fact]
	public void CargoTouchingGroundLosesLevelOnce()
	{
		GameObject plane = Level(2);
		Put(plane, 1);
		Run("wait 0.4");
		Assert.Null(Find("WindowFailure(Clone)"));
		Run("wait 0.2");
		Assert.NotNull(Find("TextCrash"));
		Put(plane, 2);
		Run("wait 0.1");
		Put(plane, 1);
		Run("wait 1");
		Assert.Single(Object.FindObjectsOfType(typeof(WindowFailure)));
	}
}
