// The level scenes "Level1".."Level20" and the level windows' templates, built in code because Unity scenes
// and prefabs are not kept as files here; missing art is left blank. Odd levels are a road for the ambulance
// along +z, even levels an airfield for the plane. Each holds only what the jobs need, wired as src/ expects.
using UnityEngine;

public static class LevelScene
{
	// Where the ambulance, driven as the README's session does, comes to rest.
	public const float RoadGoalZ = 18;
	public const float RunwayGoalZ = 100;
	// The plane's height when it rests on the runway, whose top is at RunwayTop.
	public const float PlaneRestY = 2.75f;
	public const float RunwayTop = 1.75f;
	public const float RunwayStartZ = -440;
	// Where the plane starts when it starts in the air: behind the runway, low enough to come down onto it.
	public static readonly Vector3 FlyingStart = new Vector3(0, 13.5f, -600);

	public static void Register()
	{
		for (int i = 1; i <= 20; i++)
		{
			int level = i;
			Engine.RegisterScene("Level" + level, () => Build(level));
		}
	}

	/// <summary>
	/// Victory, failure and rate-me windows and the crash effect; call it while the start scene is built.
	/// </summary>
	public static void MakePrefabs(Prefabs p)
	{
		GameObject victory = new GameObject("WindowVictory");
		WindowVictory medals = victory.AddComponent<WindowVictory>();
		medals.medal01 = MenuScene.Sprite(victory, "Medal1", "medal").gameObject;
		medals.medal02 = MenuScene.Sprite(victory, "Medal2", "medal").gameObject;
		medals.medal03 = MenuScene.Sprite(victory, "Medal3", "medal").gameObject;
		MenuScene.Add<ButtonNextLevel>(victory, "ButtonNextLevel", 0, 2);
		EndButtons(victory);
		p.windowVictory = Engine.MakePrefab(victory);

		GameObject failure = new GameObject("WindowFailure");
		WindowFailure texts = failure.AddComponent<WindowFailure>();
		texts.textCrash = MenuScene.Add<UILabel>(failure, "TextCrash", 0, 2).gameObject;
		texts.textTimeOut = MenuScene.Add<UILabel>(failure, "TextTimeOut", 0, 2).gameObject;
		EndButtons(failure);
		p.windowFailure = Engine.MakePrefab(failure);

		// ButtonCloseWindow tells this window apart by the name PopupRateMe.
		GameObject rate = new GameObject("PopupRateMe");
		rate.AddComponent<PopUpRateMe>();
		MenuScene.Add<ButtonRateMe>(rate, "PopupRateMeYes", -2, -2).parentWindow = rate;
		MenuScene.Add<ButtonCloseWindow>(rate, "PopupRateMeNo", 2, -2).parentWindow = rate;
		p.popUpRateMe = Engine.MakePrefab(rate);

		p.fxCrash = Engine.MakePrefab(new GameObject("fxCrash"));
		p.fxCrash.AddComponent<ParticleSystem>();
	}

	private static void EndButtons(GameObject window)
	{
		MenuScene.Add<ButtonRetry>(window, "ButtonRetry", -2, -2);
		MenuScene.Add<ButtonBackToMenu>(window, "ButtonBackToMenu", 2, -2);
	}

	private static GameObject Box(GameObject parent, string name, Vector3 position, Vector3 size, bool trigger = false)
	{
		GameObject box = MenuScene.Child(parent, name, position.x, position.y, position.z);
		BoxCollider collider = box.AddComponent<BoxCollider>();
		collider.size = size;
		collider.isTrigger = trigger;
		return box;
	}

	private static void Build(int level)
	{
		bool road = level % 2 == 1;
		MenuScene.Build();
		GameObject ui = GameObject.FindGameObjectWithTag("UIROOT");

		GameObject ground = Box(null, "Ground", new Vector3(0, -0.5f, 150), new Vector3(400, 1, 400));
		ground.tag = "GROUND";
		ground.layer = LayerMask.NameToLayer("Terrain");

		float restY = road ? 1 : PlaneRestY;
		// The plane has no box of its own: its VehicleCollider and cargo are what touch the runway.
		GameObject vehicle = road ? Box(null, "Ambulance", new Vector3(0, restY, 0), new Vector3(2, 1, 4)) : MenuScene.Child(null, "Plane", 0, restY, 0);
		vehicle.tag = "VEHICLE";
		Rigidbody body = vehicle.AddComponent<Rigidbody>();
		Box(vehicle, "VehicleCollider", Vector3.zero, new Vector3(1.8f, 0.5f, 3.8f)).tag = "VEHICLE_COLLIDER";
		// The plane's Vehicle sits on a child with no collider, so that the runway it rolls on is no crash.
		GameObject cabin = road ? vehicle : MenuScene.Child(vehicle, "Cabin");
		Vehicle intro = cabin.AddComponent<Vehicle>();
		intro.cameraTarget = MenuScene.Child(cabin, "CameraTarget");
		intro.cameraTransform1 = MenuScene.Child(cabin, "CameraBehind", 0, 3, -10).transform;
		intro.cameraTransform2 = MenuScene.Child(cabin, "CameraInside", 0, 0.5f, 1).transform;
		intro.cameraTransformOpenDoor = MenuScene.Child(cabin, "CameraOpenDoor", 0, 2, -8).transform;
		intro.cameraTransformLoadPatient = MenuScene.Child(cabin, "CameraLoadPatient", 4, 2, -6).transform;
		intro.doorAnim = MenuScene.Add<Animator>(cabin, "Doors", 0, 0, -2);
		intro.patientPrefab = Engine.MakePrefab(new GameObject("Patient"));
		intro.patientPositionHolder = MenuScene.Child(cabin, "PatientHolder", 0, 0, -3).transform;

		// The level's sounds, with their clips (a clip is only its name here).
		SoundManager sound = new GameObject("SoundManager").AddComponent<SoundManager>();
		sound.sfx_running = new AudioClip("sfx_running");
		sound.sfx_reverse = new AudioClip("sfx_reverse");
		sound.sfx_checkpoint = new AudioClip("sfx_checkpoint");
		sound.sfx_engineStart = new AudioClip("sfx_engineStart");
		sound.sfx_crash = new AudioClip("sfx_crash");
		sound.sfx_takeOffStart = new AudioClip("sfx_takeOffStart");
		sound.sfx_takeOffLoop = new AudioClip("sfx_takeOffLoop");

		MenuScene.Add<Camera>(null, "Main Camera", 0, 5, -10).tag = "MainCamera";
		// Followed from the start; on the road ButtonSwitchCamera sets the view again.
		Camera.main.gameObject.AddComponent<SmoothFollow>().target = intro.cameraTarget.transform;

		GameObject goal = MenuScene.Child(null, "Goal", 0, 0, road ? RoadGoalZ : RunwayGoalZ);
		goal.tag = "GOAL";
		// The plane sinks into the runway as it lands (the physics has no collision response), so the airfield's
		// points reach from its resting height down to where its cargo would touch the ground.
		float height = road ? 0.2f : 2;
		CollisionPoint[] points = new CollisionPoint[4];
		for (int i = 0; i < 4; i++)
		{
			GameObject point = Box(goal, "GoalPoint" + (i + 1), new Vector3(i % 2 == 0 ? -0.6f : 0.6f, restY + 0.1f - height / 2, i < 2 ? -1.2f : 1.2f), new Vector3(0.2f, height, 0.2f), true);
			points[i] = point.AddComponent<CollisionPoint>();
		}
		goal.AddComponent<GoalArea>().collisionPoints = points;

		// The HUD both kinds of level share.
		MenuScene.Add<UILabel>(ui, "Timer", 0, 4.5f).gameObject.AddComponent<Timer>();
		MenuScene.Add<Radar>(MenuScene.Child(ui, "RadarDisc", 6, 3.5f), "RadarMarker");
		MenuScene.Add<PointerArrow>(ui, "PointerArrow", 0, 3.5f);
		GoalLabel label = MenuScene.Add<GoalLabel>(ui, "GoalLabel", -6, 4.5f);
		label.GoalLanding = !road;
		label.goalLand = MenuScene.Child(label.gameObject, "GoalLand");
		label.goalRing = MenuScene.Child(label.gameObject, "GoalRing");
		GameObject pause = new GameObject("WindowPause");
		pause.AddComponent<WindowPause>();
		MenuScene.Add<ButtonResume>(pause, "ButtonResume", 0, 2).parentWindow = pause;
		EndButtons(pause);
		MenuScene.Add<ButtonPause>(ui, "ButtonPause", 7, 4.5f).pauseWindow = Engine.MakePrefab(pause);
		MenuScene.Add<ButtonSkipAnim>(ui, "ButtonSkipAnim", 7, -4.5f);

		if (road)
		{
			Road(ui, vehicle, body);
		}
		else
		{
			Airfield(ui, vehicle, body, level);
		}
	}

	private static void Road(GameObject ui, GameObject vehicle, Rigidbody body)
	{
		body.mass = 20;
		PlayerVehicle car = vehicle.AddComponent<PlayerVehicle>();
		car.GearRatio = new float[] { 3, 2, 1.5f };
		GameObject slip = Engine.MakePrefab(new GameObject("SlipMark"));
		car.FrontLeftWheel = Wheel(vehicle, "FrontLeft", -0.9f, 1.4f, slip);
		car.FrontRightWheel = Wheel(vehicle, "FrontRight", 0.9f, 1.4f, slip);
		car.RearLeftWheel = Wheel(vehicle, "RearLeft", -0.9f, -1.4f, slip);
		car.RearRightWheel = Wheel(vehicle, "RearRight", 0.9f, -1.4f, slip);
		AntiRollBar front = vehicle.AddComponent<AntiRollBar>();
		front.WheelL = car.FrontLeftWheel;
		front.WheelR = car.FrontRightWheel;
		AntiRollBar rear = vehicle.AddComponent<AntiRollBar>();
		rear.WheelL = car.RearLeftWheel;
		rear.WheelR = car.RearRightWheel;

		MenuScene.Add<SteeringWheel>(ui, "SteeringWheel", -6, -3);
		MenuScene.Add<Accelerator>(ui, "Accelerator", 6, -3);
		MenuScene.Add<Brake>(ui, "Brake", 4, -3);
		MenuScene.Add<AutoAccelerate>(ui, "AutoAccelerate", 4, -1);
		ButtonShiftBox shift = MenuScene.Add<ButtonShiftBox>(ui, "ButtonShiftBox", 6, -1);
		shift.forward = MenuScene.Sprite(shift.gameObject, "GearForward", "gearForward");
		shift.reverse = MenuScene.Sprite(shift.gameObject, "GearReverse", "gearReverse");
		MenuScene.Add<UILabel>(ui, "Speedometer", 0, -4.5f).gameObject.AddComponent<Speedometer>();
		// It needs the Vehicle on the object tagged VEHICLE, which the plane's is not.
		MenuScene.Add<ButtonSwitchCamera>(ui, "ButtonSwitchCamera", 7, 3);

		Box(null, "CheckPoint", new Vector3(0, 1, 8), new Vector3(10, 3, 1), true).AddComponent<CheckPoint>();
		Box(null, "BrakeZone", new Vector3(0, 1, 16), new Vector3(10, 3, 2), true).AddComponent<BrakeZone>();
		GameObject wall = Box(null, "Wall", new Vector3(8, 1.5f, 10), new Vector3(1, 3, 20));
		wall.tag = "OBSTACLE";
		wall.AddComponent<Obstacle>();

		// Two AI cars on a closed chain of four waypoints, away from the road.
		GameObject container = MenuScene.Child(null, "Waypoints");
		WayPoint[] chain = new WayPoint[4];
		for (int i = 0; i < 4; i++)
		{
			chain[i] = MenuScene.Add<WayPoint>(container, "WayPoint" + (i + 1), i < 2 ? -40 : -60, 1, i == 1 || i == 2 ? 40 : 0);
		}
		for (int i = 0; i < 4; i++)
		{
			chain[i].next = chain[(i + 1) % 4];
		}
		AICar("AICar1", new Vector3(-40, 1, 1), 0, container);
		AICar("AICar2", new Vector3(-60, 1, 39), 180, container);

		// Crossing the trigger starts two vehicles that creep towards a barrier.
		StartVehiclesTrigger start = Box(null, "StartVehiclesTrigger", new Vector3(0, 1, 4), new Vector3(10, 3, 1), true).AddComponent<StartVehiclesTrigger>();
		start.vehiclesToStart = new GameObject[] { ObstacleCar("ObstacleVehicle1", 20), ObstacleCar("ObstacleVehicle2", 24) };
		Box(null, "Barrier", new Vector3(22, 1, 6), new Vector3(10, 2, 1));

		// The tractor swings its rock round over a mound of terrain.
		GameObject tractor = MenuScene.Child(null, "Tractor", 30, 1, 60);
		tractor.AddComponent<RotatingTractor>();
		GameObject rock = Box(tractor, "Rock", new Vector3(5, 0, 0), Vector3.one);
		rock.AddComponent<Rigidbody>();
		rock.AddComponent<Rock>();
		Box(null, "Mound", new Vector3(30, 0.75f, 65), new Vector3(2, 1.5f, 2)).layer = LayerMask.NameToLayer("Terrain");
	}

	private static WheelCollider Wheel(GameObject vehicle, string name, float x, float z, GameObject slip)
	{
		WheelCollider wheel = MenuScene.Add<WheelCollider>(vehicle, "WheelCollider" + name, x, -0.3f, z);
		wheel.radius = 0.4f;
		wheel.suspensionDistance = 0.4f;
		WheelAlignScript visual = MenuScene.Add<WheelAlignScript>(vehicle, "Wheel" + name, x, -0.3f, z);
		visual.CorrespondingCollider = wheel;
		visual.SlipPrefab = slip;
		return wheel;
	}

	private static void AICar(string name, Vector3 position, float yaw, GameObject container)
	{
		GameObject car = Box(null, name, position, new Vector3(2, 1, 4));
		car.transform.rotation = Quaternion.Euler(0, yaw, 0);
		car.AddComponent<Rigidbody>();
		AIVehicle ai = car.AddComponent<AIVehicle>();
		ai.isActivated = true;
		ai.waypointContainer = container;
	}

	private static GameObject ObstacleCar(string name, float x)
	{
		GameObject car = Box(null, name, new Vector3(x, 1, 0), new Vector3(2, 1, 4));
		// Drag brings it to rest once it stops driving (the physics has no collision response).
		car.AddComponent<Rigidbody>().drag = 2;
		car.AddComponent<ObstacleVehicle>();
		return car;
	}

	private static void Airfield(GameObject ui, GameObject vehicle, Rigidbody body, int level)
	{
		body.mass = 1000;
		PlaneMovement plane = vehicle.AddComponent<PlaneMovement>();
		// From level 11 on the plane starts in the air.
		plane.startFlying = level > 10;
		if (plane.startFlying)
		{
			vehicle.transform.position = FlyingStart;
		}
		plane.throttleForce = 100;
		plane.colisionLayerMask = 1 << LayerMask.NameToLayer("Terrain");
		plane.raisedWheelsAnim = MenuScene.Add<Animation>(vehicle, "LandingGear", 0, -0.5f, 0);
		plane.raisedWheelsAnim["subidaDeRuedas"].speed = 1;
		MenuScene.Add<Rotor>(vehicle, "Rotor", 0, 0, 2);
		Box(vehicle, "Cargo", new Vector3(0, -1.2f, 0), new Vector3(1, 0.5f, 1)).AddComponent<TransportMe>();

		UIDragObject throttle = MenuScene.Add<CustomUIDragThrottle>(ui, "Throttle", 6, -3);
		throttle.target = throttle.transform;
		UIDragObject stick = MenuScene.Add<CustomUIDragSteeringWheel>(ui, "Stick", -6, -3);
		stick.target = stick.transform;
		MenuScene.Add<UILabel>(ui, "Altitude", 0, -4.5f).gameObject.AddComponent<Altitude>();

		// The runway (on the terrain layer, so the landing gear measures from it) is the ground the plane
		// rests and rolls on; the field around it is GROUND, which the cargo must not touch.
		GameObject runway = Box(null, "Runway", new Vector3(0, RunwayTop - 1, (RunwayStartZ + RunwayGoalZ + 20) / 2), new Vector3(20, 2, RunwayGoalZ + 20 - RunwayStartZ));
		runway.tag = "OBSTACLE";
		runway.layer = LayerMask.NameToLayer("Terrain");
	}
}
