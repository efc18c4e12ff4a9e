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
		Assert.Equal("50m", altitude.text);
		Run("hold S", "wait 2");
		Assert.InRange(plane.transform.eulerAngles.x, 340, 359);
		Assert.True(plane.transform.position.y > 51);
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
		GameObject tower = Find("Tower");
		Assert.Equal(1, EffectManager.PlayUnparentedEffect(fx, tower));
		GameObject effect = Find("fxCrash");
		Assert.Null(effect.transform.parent);
		Assert.Equal(tower.transform.position, effect.transform.position);
		Assert.False(EffectManager.IsEffectPlaying(fx, tower));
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
		GameObject plane = Level(2);
		Put(plane, 4.9f);
		Run("wait 0.2");
		Assert.True(GearUp());
		Put(plane, 2);
		Run("wait 0.2");
		Assert.True(Logged("Animation LandingGear: subidaDeRuedas speed -1"));
		plane = Level(16);
		Put(plane, 4.9f);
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
	public void TowerMakesPlaneEarthboundShakesCameraAndLoses()
	{
		GameObject plane = Level(12);
		Run("wait 0.6");
		Transform camera = Camera.main.transform;
		Quaternion steady = camera.rotation;
		Put(plane, 20, 147);
		Run("wait 0.02");
		Assert.True(plane.GetComponent<PlaneMovement>().earthbound);
		Assert.Equal(steady, camera.rotation);
		Run("wait 0.14");
		Assert.NotEqual(steady, camera.rotation);
		Assert.True(Logged("Sound: sfx_crash volume 1"));
		Run("wait 0.5");
		Assert.NotNull(Find("WindowFailure(Clone)"));
		Assert.NotNull(Find("TextCrash"));
		Assert.Null(Find("TextTimeOut"));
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
