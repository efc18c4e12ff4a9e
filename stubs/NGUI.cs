// Stand-in for the NGUI widgets and input the game's menus use: labels, sprites and textures hold data and draw
// nothing; UICamera turns the host's press, click, drag and release of an object into NGUI's messages.
// Written from how the game calls it, not NGUI's code.
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public string text = "";
}

public class UISprite : MonoBehaviour
{
	public string spriteName = "";
}

public class UITexture : MonoBehaviour
{
	public Texture2D mainTexture;
	public int width;
	public int height;

	// Sizes the widget to its texture.
	public void MakePixelPerfect()
	{
		width = mainTexture.width;
		height = mainTexture.height;
	}
}

public static class NGUITools
{
	public static float soundVolume = 1;

	public static void SetActive(GameObject go, bool state)
	{
		go.SetActive(state);
	}

	public static bool GetActive(GameObject go)
	{
		return go && go.activeInHierarchy;
	}
}

// Eases its object's local position to the target over the next frames.
public class SpringPanel : MonoBehaviour
{
	public Vector3 target;
	public float strength;

	public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
	{
		SpringPanel spring = go.GetComponent<SpringPanel>() ?? go.AddComponent<SpringPanel>();
		spring.target = pos;
		spring.strength = strength;
		spring.enabled = true;
		return spring;
	}

	void Update ()
	{
		transform.localPosition = Vector3.Lerp(transform.localPosition, target, strength * Time.deltaTime);
		if (Vector3.Distance(transform.localPosition, target) < 0.001f)
		{
			transform.localPosition = target;
			enabled = false;
		}
	}
}

// Drags its target on a plane that faces the camera through the pressed point.
public class UIDragObject : MonoBehaviour
{
	public Transform target;
	public Vector3 scale = Vector3.one;
	protected bool mPressed;
	protected int mTouchID;
	protected Plane mPlane;
	protected Vector3 mLastPos;
	protected bool mStarted;

	void OnPress (bool pressed)
	{
		if (enabled && NGUITools.GetActive(gameObject) && target != null)
		{
			mPressed = pressed;
			if (pressed)
			{
				mTouchID = UICamera.currentTouchID;
				mStarted = false;
				mLastPos = UICamera.lastHit.point;
				mPlane = new Plane(UICamera.currentCamera.transform.rotation * Vector3.back, mLastPos);
			}
		}
	}

	void OnDrag (Vector2 delta)
	{
		if (mPressed && mTouchID == UICamera.currentTouchID && enabled && target != null)
		{
			float dist;
			Ray ray = UICamera.currentCamera.ScreenPointToRay(UICamera.currentTouch.pos);
			if (mPlane.Raycast(ray, out dist))
			{
				Vector3 currentPos = ray.GetPoint(dist);
				Vector3 offset = currentPos - mLastPos;
				mLastPos = currentPos;
				if (!mStarted)
				{
					mStarted = true;
					offset = Vector3.zero;
				}
				offset = target.InverseTransformDirection(offset);
				offset.Scale(scale);
				Move(target.TransformDirection(offset));
			}
		}
	}

	protected void Move (Vector3 worldDelta)
	{
		target.position += worldDelta;
	}
}

// The UI camera's input. The host presses, clicks, drags and releases objects by these calls.
public class UICamera : MonoBehaviour
{
	public enum ClickNotification
	{
		None,
		Always,
		BasedOnDelta,
	}

	public class MouseOrTouch
	{
		public Vector2 pos;
		public ClickNotification clickNotification = ClickNotification.Always;
	}

	public const int DragSteps = 10;
	public static int currentTouchID = -1;
	public static MouseOrTouch currentTouch = new MouseOrTouch();
	public static Camera currentCamera;
	public static RaycastHit lastHit;
	private static GameObject pressed;

	public static void ResetInput()
	{
		currentTouch = new MouseOrTouch();
		currentCamera = null;
		lastHit = new RaycastHit();
		pressed = null;
	}

	public static void Press(GameObject go)
	{
		UICamera ui = FindObjectOfType(typeof(UICamera)) as UICamera;
		currentCamera = ui != null ? ui.GetComponent<Camera>() : Camera.main;
		lastHit.point = go.transform.position;
		currentTouch.pos = currentCamera.WorldToScreenPoint(go.transform.position);
		currentTouch.clickNotification = ClickNotification.Always;
		pressed = go;
		go.SendMessage("OnPress", true);
	}

	public static void Release(GameObject go)
	{
		pressed = null;
		go.SendMessage("OnPress", false);
	}

	public static void Click(GameObject go)
	{
		Press(go);
		Release(go);
		go.SendMessage("OnClick");
	}

	// Moves the touch by delta pixels in DragSteps steps, one frame each; an object not held is pressed
	// first and released after.
	public static void Drag(GameObject go, Vector2 delta)
	{
		bool hold = pressed != go;
		if (hold)
		{
			Press(go);
		}
		Vector2 step = delta * (1f / DragSteps);
		for (int i = 0; i < DragSteps; i++)
		{
			currentTouch.pos = currentTouch.pos + step;
			go.SendMessage("OnDrag", step);
			Engine.Frame();
		}
		if (hold)
		{
			Release(go);
		}
	}
}
