// The host program: it plays Unity's part for the game scripts in src/. It registers the scenes, builds the
// start scene, then reads commands from standard input, one a line (clicks, drags, keys, waits...), and runs
// the stand-in engine's frames as they ask.
using System;
using System.Collections;
using System.Globalization;
using System.Reflection;
using System.Text;
using UnityEngine;

public static class Program
{
	private const string Usage = "usage: click|press|release NAME | drag NAME DX DY | hold|free KEY | wait SECONDS | send NAME METHOD | show NAME";

	public static void Main(string[] args)
	{
		Start();
		string line;
		while (!Engine.quit && (line = Console.In.ReadLine()) != null)
		{
			Execute(line);
		}
	}

	/// <summary>
	/// Fresh engine, scenes registered, start scene built and run until the menu shows (its GameManager loads
	/// the menu on the first frame, the window starts on the second).
	/// </summary>
	public static void Start()
	{
		Engine.Reset();
		RegisterScenes();
		Engine.Build(StartScene.Build);
		Engine.Frame();
		Engine.Frame();
	}

	/// <summary>
	/// Scenes in build order: the menu is index 0.
	/// </summary>
	public static void RegisterScenes()
	{
		Engine.RegisterScene("MainMenu", MenuScene.Build);
		LevelScene.Register();
	}

	/// <summary>
	/// Runs one command line. NAME is a GameObject name as GameObject.Find sees it (active objects) and may
	/// contain spaces; blank lines and lines starting with # are skipped.
	/// </summary>
	public static void Execute(string line)
	{
		string text = line == null ? "" : line.Trim();
		if (text.Length == 0 || text.StartsWith("#"))
		{
			return;
		}
		string[] words = text.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		string command = words[0].ToLowerInvariant();
		string rest = text.Substring(words[0].Length).Trim();
		GameObject target;
		switch (command)
		{
			case "click":
			case "press":
			case "release":
			case "show":
				if (rest.Length == 0)
				{
					break;
				}
				if ((target = Find(rest)) == null)
				{
					return;
				}
				if (command == "show")
				{
					Show(target);
					return;
				}
				if (command == "click")
				{
					UICamera.Click(target);
				}
				else if (command == "press")
				{
					UICamera.Press(target);
				}
				else
				{
					UICamera.Release(target);
				}
				Engine.Frame();
				return;
			case "drag":
				float dx;
				float dy;
				if (words.Length < 4 || !TryFloat(words[words.Length - 2], out dx) || !TryFloat(words[words.Length - 1], out dy))
				{
					break;
				}
				if ((target = Find(Middle(words, 1, words.Length - 2))) == null)
				{
					return;
				}
				UICamera.Drag(target, new Vector2(dx, dy));
				Engine.Frame();
				return;
			case "hold":
			case "free":
				if (words.Length != 2)
				{
					break;
				}
				KeyCode key;
				if (!char.IsLetter(words[1][0]) || !Enum.TryParse(words[1], true, out key) || !Enum.IsDefined(typeof(KeyCode), key))
				{
					Console.WriteLine("no key " + words[1]);
					return;
				}
				if (command == "hold")
				{
					Engine.Hold(key);
				}
				else
				{
					Engine.Free(key);
				}
				Engine.Frame();
				return;
			case "wait":
				float seconds;
				if (words.Length != 2 || !TryFloat(words[1], out seconds))
				{
					break;
				}
				Engine.Run(seconds);
				return;
			case "send":
				if (words.Length < 3)
				{
					break;
				}
				if ((target = Find(Middle(words, 1, words.Length - 1))) == null)
				{
					return;
				}
				target.SendMessage(words[words.Length - 1]);
				Engine.Frame();
				return;
		}
		Console.WriteLine(Usage);
	}

	private static GameObject Find(string name)
	{
		GameObject found = GameObject.Find(name);
		if (found == null)
		{
			Console.WriteLine("no object " + name);
			return null;
		}
		return found;
	}

	// Words from..to-1 joined again, for names with spaces.
	private static string Middle(string[] words, int from, int to)
	{
		return string.Join(" ", words, from, to - from);
	}

	private static bool TryFloat(string text, out float value)
	{
		return float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
	}

	/// <summary>
	/// Prints the object: whether it is active, its world position and rotation (euler angles), then one line
	/// per component (besides the Transform) with its public fields.
	/// </summary>
	private static void Show(GameObject target)
	{
		Console.WriteLine(target.name + (target.activeSelf ? " active" : " inactive"));
		Console.WriteLine("  position " + Format(target.transform.position));
		Console.WriteLine("  rotation " + Format(target.transform.eulerAngles));
		foreach (Component c in target.GetComponentsInChildren<Component>())
		{
			if (c.gameObject != target || c is Transform)
			{
				continue;
			}
			StringBuilder text = new StringBuilder("  " + c.GetType().Name);
			foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
			{
				if (f.DeclaringType == typeof(UnityEngine.Object) || f.DeclaringType == typeof(Component))
				{
					continue;
				}
				text.Append(" " + f.Name + "=" + Format(f.GetValue(c)));
			}
			Console.WriteLine(text.ToString());
		}
	}

	private static string Format(float value)
	{
		return (value + 0f).ToString("0.###", CultureInfo.InvariantCulture);
	}

	private static string Format(object value)
	{
		if (value is UnityEngine.Object o)
		{
			if (o == null)
			{
				return "null";
			}
			if (o is Component c)
			{
				return c.GetType().Name + "(" + c.gameObject.name + ")";
			}
			return o.name;
		}
		if (value == null)
		{
			return "null";
		}
		if (value is string s)
		{
			return "\"" + s + "\"";
		}
		if (value is bool b)
		{
			return b ? "true" : "false";
		}
		if (value is float f)
		{
			return Format(f);
		}
		if (value is Vector3 v)
		{
			return "(" + Format(v.x) + ", " + Format(v.y) + ", " + Format(v.z) + ")";
		}
		if (value is Vector2 w)
		{
			return "(" + Format(w.x) + ", " + Format(w.y) + ")";
		}
		if (value is Delegate d)
		{
			return d.Method.Name;
		}
		if (value is IEnumerable list)
		{
			StringBuilder text = new StringBuilder("[");
			foreach (object item in list)
			{
				text.Append(text.Length > 1 ? ", " : "").Append(Format(item));
			}
			return text.Append("]").ToString();
		}
		return Convert.ToString(value, CultureInfo.InvariantCulture);
	}
}
