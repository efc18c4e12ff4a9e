// Stand-in for the Unity player: Engine is the host's own part (scenes built by registered builders, frames of
// 0.02 s, templates for Instantiate, what the stand-ins print); Time, Input, Application, PlayerPrefs, Debug,
// Gizmos and LayerMask are the Unity calls the game makes. Not Unity's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Engine
	{
		public const float FrameTime = 0.02f;
		public static List<string> output = new List<string>();
		public static bool quit;
		internal static bool building;
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Object> pendingDestroy = new List<Object>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		internal static HashSet<KeyCode> held = new HashSet<KeyCode>();
		internal static HashSet<KeyCode> down = new HashSet<KeyCode>();
		private static List<string> sceneNames = new List<string>();
		private static List<Action> sceneBuilders = new List<Action>();
		internal static string pendingScene;
		internal static int frameCount;

		public static void Reset()
		{
			foreach (GameObject g in objects)
			{
				g.destroyed = true;
				g.components.ForEach(c => c.destroyed = true);
			}
			objects.Clear();
			pendingDestroy.Clear();
			coroutines.Clear();
			held.Clear();
			down.Clear();
			output.Clear();
			sceneNames.Clear();
			sceneBuilders.Clear();
			pendingScene = null;
			quit = false;
			Time.time = 0;
			Time.timeScale = 1;
			Time.deltaTime = FrameTime;
			Application.loadedLevel = -1;
			Application.loadedLevelName = "";
			Physics.ignored.Clear();
			Physics.touching.Clear();
			PlayerPrefs.values = null;
			NGUITools.soundVolume = 1;
			UICamera.ResetInput();
		}

		public static void Log(string line)
		{
			output.Add(line);
			Console.WriteLine(line);
		}

		public static void RegisterScene(string name, Action build)
		{
			sceneNames.Add(name);
			sceneBuilders.Add(build);
		}

		public static void Build(Action build)
		{
			building = true;
			try
			{
				build();
			}
			finally
			{
				building = false;
			}
			foreach (GameObject g in objects.ToArray())
			{
				if (g.transform.parent == null && g.activeInHierarchy)
				{
					g.AwakeAll();
				}
			}
		}

		// Takes an object and its children out of the scene, to be copied by Instantiate.
		public static GameObject MakePrefab(GameObject g)
		{
			foreach (Transform t in g.transform.SelfAndDescendants())
			{
				t.gameObject.template = true;
				objects.Remove(t.gameObject);
			}
			return g;
		}

		public static void Hold(KeyCode key)
		{
			held.Add(key);
			down.Add(key);
		}

		public static void Free(KeyCode key)
		{
			held.Remove(key);
		}

		public static void Run(float seconds)
		{
			int frames = (int)Mathf.Round(seconds / FrameTime);
			for (int i = 0; i < frames; i++)
			{
				Frame();
			}
		}

		private static List<Component> Live()
		{
			List<Component> all = new List<Component>();
			foreach (GameObject g in objects.ToArray())
			{
				if (g.activeInHierarchy)
				{
					all.AddRange(g.components);
				}
			}
			return all;
		}

		private static void Send(string message, bool onlyStarted)
		{
			foreach (Component c in Live())
			{
				if (c is MonoBehaviour b && b.enabled && !b.destroyed && b.gameObject.activeInHierarchy && (b.started || !onlyStarted))
				{
					b.Call(message);
				}
			}
		}

		public static void Frame()
		{
			frameCount++;
			Time.deltaTime = FrameTime * Time.timeScale;
			foreach (Component c in Live())
			{
				c.DoAwake();
			}
			foreach (Component c in Live())
			{
				if (c is MonoBehaviour b && b.enabled && !b.started && !b.destroyed && b.gameObject.activeInHierarchy)
				{
					b.started = true;
					b.Call("Start");
				}
			}
			// One FixedUpdate and one full physics step run per frame while timeScale is above 0.
			// Unity runs as many fixed steps as scaled time has built up, so at a scale of 0.5 it
			// steps every other frame.
			if (Time.timeScale > 0)
			{
				Send("FixedUpdate", true);
				Physics.Step(Time.fixedDeltaTime);
			}
			Send("Update", true);
			Time.time += Time.deltaTime;
			foreach (Coroutine c in coroutines.ToArray())
			{
				if (!c.done && c.steppedFrame != frameCount && (c.resumeAt < 0 || c.resumeAt <= Time.time))
				{
					Step(c);
				}
			}
			coroutines.RemoveAll(c => c.done);
			foreach (Object o in pendingDestroy.ToArray())
			{
				if (o.destroyAt <= Time.time)
				{
					pendingDestroy.Remove(o);
					DestroyNow(o);
				}
			}
			down.Clear();
			if (pendingScene != null)
			{
				LoadScene(pendingScene);
			}
		}

		internal static void Step(Coroutine c)
		{
			if (!c.owner || !c.owner.gameObject.activeInHierarchy)
			{
				c.done = true;
				return;
			}
			c.steppedFrame = frameCount;
			while (c.stack.Count > 0)
			{
				IEnumerator e = c.stack.Peek();
				if (!e.MoveNext())
				{
					c.stack.Pop();
					continue;
				}
				if (e.Current is IEnumerator nested)
				{
					c.stack.Push(nested);
					continue;
				}
				c.resumeAt = e.Current is WaitForSeconds w ? Time.time + w.seconds : -1;
				return;
			}
			c.done = true;
		}

		private static void DestroyNow(Object o)
		{
			if (o.destroyed)
			{
				return;
			}
			if (o is GameObject g)
			{
				List<Transform> all = g.transform.SelfAndDescendants();
				foreach (Transform t in all)
				{
					foreach (Component c in t.gameObject.components)
					{
						if (c is MonoBehaviour b && b.awoken)
						{
							b.Call("OnDestroy");
						}
					}
				}
				foreach (Transform t in all)
				{
					t.gameObject.destroyed = true;
					foreach (Component c in t.gameObject.components)
					{
						c.destroyed = true;
					}
					objects.Remove(t.gameObject);
				}
				if (g.transform.parentValue != null)
				{
					g.transform.parentValue.children.Remove(g.transform);
				}
			}
			else if (o is Component c)
			{
				if (c is MonoBehaviour b && b.awoken)
				{
					b.Call("OnDestroy");
				}
				c.destroyed = true;
				c.gameObject.components.Remove(c);
			}
			else
			{
				o.destroyed = true;
			}
		}

		private static void LoadScene(string name)
		{
			pendingScene = null;
			int index = sceneNames.IndexOf(name);
			if (index < 0)
			{
				Log("Scene not found: " + name);
				return;
			}
			foreach (GameObject g in objects.ToArray())
			{
				if (g.transform.parent == null && !g.keep)
				{
					DestroyNow(g);
				}
			}
			coroutines.RemoveAll(c => !c.owner);
			Physics.touching.Clear();
			Application.loadedLevel = index;
			Application.loadedLevelName = name;
			Log("Scene loaded: " + name);
			Build(sceneBuilders[index]);
			foreach (Component c in Live())
			{
				if (c is MonoBehaviour b)
				{
					b.Call("OnLevelWasLoaded", index);
				}
			}
		}
	}

	public static class Time
	{
		/// <summary>
		/// Set each frame to 0.02 times timeScale; Unity measures the real frame time.
		/// </summary>
		public static float deltaTime = Engine.FrameTime;
		public static float fixedDeltaTime = Engine.FrameTime;
		public static float timeScale = 1;
		public static float time;
	}

	public enum KeyCode
	{
		/// <summary>
		/// Only these keys, numbered from 0 in this order, so their values differ from Unity's
		/// KeyCode.
		/// </summary>
		None, W, S, A, D, Alpha1, Alpha2, UpArrow, DownArrow, LeftArrow, RightArrow, Escape
	}

	public static class Input
	{
		public static bool GetKey(KeyCode key)
		{
			return Engine.held.Contains(key);
		}

		public static bool GetKeyDown(KeyCode key)
		{
			return Engine.down.Contains(key);
		}
	}

	public static class Application
	{
		/// <summary>
		/// It is -1 until a scene loads here; Unity always has a scene loaded and holds its build
		/// index.
		/// </summary>
		public static int loadedLevel = -1;
		public static string loadedLevelName = "";

		public static void LoadLevel(string name)
		{
			Engine.pendingScene = name;
		}

		/// <summary>
		/// Only logs the URL; Unity opens it.
		/// </summary>
		public static void OpenURL(string url)
		{
			Engine.Log("Open URL: " + url);
		}

		/// <summary>
		/// Logs and sets a flag; Unity ends the player.
		/// </summary>
		public static void Quit()
		{
			Engine.Log("Quit");
			Engine.quit = true;
		}
	}

	// Kept in PlayerPrefs.txt in the working folder, one "key=value" a line.
	public static class PlayerPrefs
	{
		private const string FileName = "PlayerPrefs.txt";
		internal static Dictionary<string, string> values;

		private static Dictionary<string, string> Values()
		{
			if (values == null)
			{
				values = new Dictionary<string, string>();
				if (File.Exists(FileName))
				{
					foreach (string line in File.ReadAllLines(FileName))
					{
						int eq = line.IndexOf('=');
						if (eq > 0)
						{
							values[line.Substring(0, eq)] = line.Substring(eq + 1);
						}
					}
				}
			}
			return values;
		}

		public static bool HasKey(string key)
		{
			return Values().ContainsKey(key);
		}

		public static int GetInt(string key)
		{
			return GetInt(key, 0);
		}

		public static int GetInt(string key, int defaultValue)
		{
			return Values().TryGetValue(key, out string v) ? int.Parse(v) : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			Values()[key] = value.ToString();
		}

		public static void Save()
		{
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, string> kv in Values())
			{
				lines.Add(kv.Key + "=" + kv.Value);
			}
			File.WriteAllLines(FileName, lines);
		}

		public static void DeleteAll()
		{
			values = new Dictionary<string, string>();
			File.Delete(FileName);
		}
	}

	public static class Debug
	{
		/// <summary>
		/// A null message throws here; Unity logs "Null".
		/// </summary>
		public static void Log(object message)
		{
			Engine.Log(message.ToString());
		}

		/// <summary>
		/// Appends the context's name; Unity leaves the text as is and uses the context only to
		/// highlight the object.
		/// </summary>
		public static void Log(object message, Object context)
		{
			Engine.Log(message + " (" + (context ? context.name : "") + ")");
		}
	}

	// Draws nothing: there is no editor view.
	public static class Gizmos
	{
		public static Color color;

		public static void DrawCube(Vector3 center, Vector3 size)
		{
		}

		public static void DrawLine(Vector3 from, Vector3 to)
		{
		}
	}

	public struct LayerMask
	{
		public int value;

		public static implicit operator int(LayerMask mask)
		{
			return mask.value;
		}

		public static implicit operator LayerMask(int value)
		{
			return new LayerMask { value = value };
		}

		/// <summary>
		/// Only Default and Terrain are known here. Unity reads the project's layer list, so a
		/// built-in name such as Water gives -1 here but a layer index in Unity.
		/// </summary>
		public static int NameToLayer(string name)
		{
			return name == "Default" ? 0 : name == "Terrain" ? 8 : -1;
		}
	}
}
