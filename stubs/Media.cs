// Stand-ins for Unity's cameras, sound, textures, animation and particles: plain data that draws nothing and
// plays nothing, printing what it is asked to play. Not Unity's code.
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
	// The screen is 800 x 480 pixels; a camera sees orthographicSize world units from its centre to the top edge.
	public class Camera : Behaviour
	{
		public const float ScreenWidth = 800;
		public const float ScreenHeight = 480;
		public float orthographicSize = 1;

		public static Camera main
		{
			get
			{
				foreach (Camera c in (Camera[])FindObjectsOfType(typeof(Camera)))
				{
					if (c.enabled && c.gameObject.tag == "MainCamera")
					{
						return c;
					}
				}
				return null;
			}
		}

		/// <summary>
		/// Treats every camera as orthographic on a fixed 800 x 480 screen; Unity cameras are
		/// perspective by default, with rays spreading out from the camera.
		/// </summary>
		public Ray ScreenPointToRay(Vector3 pixel)
		{
			float unit = orthographicSize / (ScreenHeight / 2);
			Vector3 origin = transform.position
				+ transform.right * ((pixel.x - ScreenWidth / 2) * unit)
				+ transform.up * ((pixel.y - ScreenHeight / 2) * unit);
			return new Ray(origin, transform.forward);
		}

		public Vector3 WorldToScreenPoint(Vector3 world)
		{
			Vector3 local = transform.InverseTransformDirection(world - transform.position);
			float unit = orthographicSize / (ScreenHeight / 2);
			return new Vector3(ScreenWidth / 2 + local.x / unit, ScreenHeight / 2 + local.y / unit, local.z);
		}
	}

	public class AudioClip : Object
	{
		/// <summary>
		/// Unity gives the clip's real, read-only duration instead.
		/// </summary>
		public float length = 1;

		public AudioClip(string name)
		{
			this.name = name;
		}
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public float volume = 1;
		public bool isPlaying;

		public void Play()
		{
			isPlaying = true;
			Engine.Log("Sound: " + clip.name + (loop ? " (loop)" : "") + " volume " + volume.ToString("0.##", CultureInfo.InvariantCulture));
		}

		public void Stop()
		{
			isPlaying = false;
			Engine.Log("Sound stopped: " + clip.name);
		}
	}

	public class Texture2D : Object
	{
		public int width;
		public int height;

		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
		}
	}

	public class AnimationState
	{
		public string name;
		public float speed = 1;
	}

	public class Animation : Behaviour
	{
		private List<AnimationState> states = new List<AnimationState>();
		public bool isPlaying;

		public AnimationState this[string name]
		{
			get
			{
				// An unknown name adds a new state here; Unity returns null.
				AnimationState state = states.Find(s => s.name == name);
				if (state == null)
				{
					state = new AnimationState { name = name };
					states.Add(state);
				}
				return state;
			}
		}

		public bool Play()
		{
			isPlaying = true;
			AnimationState state = states.Count > 0 ? states[0] : new AnimationState { name = "" };
			Engine.Log("Animation " + gameObject.name + ": " + state.name + " speed " + state.speed.ToString(CultureInfo.InvariantCulture));
			return true;
		}
	}

	public class Animator : Behaviour
	{
		public float speed = 1;

		public void Play(string stateName)
		{
			Engine.Log("Animator " + gameObject.name + ": " + stateName);
		}

		public void StopPlayback()
		{
		}
	}

	public class ParticleSystem : Component
	{
		public float duration = 1;
	}
}
