// The player's commands: clicks on the UI, keys, axes, mouse and touch, moving bodies, running frames and
// reading the state of objects.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using Object = UnityEngine.Object;

public static class Host
{
	/// <summary>
	/// Values of the writable static fields of the game's top-level types, recorded once at the
	/// first Start. Every later Start writes these values back so the scripts begin again as a new
	/// process would.
	/// </summary>
	static Dictionary<FieldInfo, object> initialStatics;

	/// <summary>A fresh start of the program: the scripts' static state anew, scene 0 loaded.</summary>
	public static void Start(string platform)
	{
		// The engine is reset before the statics are restored and the scenes are registered again,
		// so the next load starts from nothing.
		Engine.Reset();
		if (initialStatics == null)
		{
			initialStatics = new Dictionary<FieldInfo, object>();
			foreach (Type type in typeof(GameData).Assembly.GetTypes())
			{
				// Only types outside any namespace are recorded. Open generic definitions are left
				// out, because their static fields cannot be read without type arguments.
				if (type.Namespace != null || type.IsGenericTypeDefinition) continue;
				// Forces the class constructor to run now. Without it the snapshot would hold the
				// default zeroes a field has before its class is first touched.
				RuntimeHelpers.RunClassConstructor(type.TypeHandle);
				// Const and readonly fields are skipped, so the restore loop below only assigns
				// fields that can be written.
				foreach (FieldInfo f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
					if (!f.IsLiteral && !f.IsInitOnly) initialStatics[f] = f.GetValue(null);
			}
		}
		// This also runs on the first Start, where it writes back the values just read.
		foreach (var field in initialStatics) field.Key.SetValue(null, field.Value);
		Scenes.Register();
		// A null platform means LinuxPlayer. Any other word must match a RuntimePlatform member
		// exactly, with the same case, or Enum.Parse throws.
		Application.platform = platform == null ? RuntimePlatform.LinuxPlayer : Enum.Parse<RuntimePlatform>(platform);
		// Index 0 is StartSurface, the first scene Scenes.Register adds. One frame runs before the
		// first command is read.
		Application.LoadLevel(0);
		Engine.Frame();
	}

	public static void Command(string line)
	{
		// A null separator list splits on any whitespace, and empty entries are dropped. So "move
		// Car 1 2 3" with doubled spaces still gives five words, and a blank line does nothing.
		string[] w = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return;
		switch (w[0])
		{
			// The press and the release happen in one call, with no frame run between them.
			case "click": Press(w[1], true); Press(w[1], false); break;
			case "press": Press(w[1], true); break;
			case "release": Press(w[1], false); break;
			// Only a key release can be sent. The key stays in Input's released set until
			// Input.EndFrame clears it.
			case "key": Input.ReleaseKey(Enum.Parse<KeyCode>(w[1])); break;
			case "axis": Input.SetAxis(w[1], Number(w[2])); break;
			case "mouse": Input.Mouse(w[1], Number(w[2]), Number(w[3])); break;
			case "touch":
				// Any phase word other than begin or end counts as Moved.
				var phase = w[1] == "begin" ? TouchPhase.Began : w[1] == "end" ? TouchPhase.Ended : TouchPhase.Moved;
				Input.SetTouch(phase, Number(w[2]), Number(w[3]));
				break;
			case "move":
				Transform t = Find(w[1]).transform;
				t.position = new Vector3(Number(w[2]), Number(w[3]), Number(w[4]));
				// The optional sixth word is a heading about Y only, with no tilt. For example,
				// "move Car 0 0 60 90" puts the car at z 60 facing +X.
				if (w.Length > 5) t.rotation = Quaternion.Euler(0, Number(w[5]), 0);
				break;
			case "wait": Wait(Number(w[1])); break;
			// One frame runs after the load, as in Start.
			case "load": Application.LoadLevel(w[1]); Engine.Frame(); break;
			// The remaining words are joined with single spaces, so a name with a space, such as
			// Main Camera, can be shown.
			case "show": Show(string.Join(" ", w.Skip(1))); break;
			case "prefs":
				if (File.Exists(PlayerPrefs.FilePath)) Console.Write(File.ReadAllText(PlayerPrefs.FilePath));
				break;
			default: throw new ArgumentException("unknown command " + w[0]);
		}
	}

	public static void Wait(float seconds)
	{
		// Seconds are rounded to whole frames of the fixed 0.02 step. For example, wait 1 runs 50
		// frames and wait 0.5 runs 25. The loop stops early once the game has quit.
		for (int i = (int)Math.Round(seconds / Time.deltaTime); i > 0 && !Engine.quit; i--) Engine.Frame();
	}

	/// <summary>Any object of that name, active or not.</summary>
	public static GameObject Find(string name)
	{
		return Named(name) ?? throw new ArgumentException("no object " + name);
	}

	/// <summary>
	/// When several objects share a name, the one latest in Engine.objects wins.
	/// </summary>
	static GameObject Named(string name) { return Engine.objects.FindLast(o => o.name == name); }

	static void Press(string name, bool down)
	{
		GameObject go = Find(name);
		// A tk2dUIItem takes precedence. The tk2dButton is only used when the object has no
		// tk2dUIItem.
		tk2dUIItem item = go.GetComponent<tk2dUIItem>();
		tk2dButton button = go.GetComponent<tk2dButton>();
		if (item != null) { if (down) item.Press(); else item.Release(); }
		else if (down) button.Press();
		else button.Release();
	}

	/// <summary>
	/// The invariant culture makes a dot the decimal mark whatever the machine's locale is.
	/// </summary>
	static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	static void Show(string name)
	{
		// Objects are looked up before classes. Only when no object has the name is it taken as a
		// type name in the game's assembly, and then that type's public static fields are printed.
		GameObject go = Named(name);
		if (go == null)
		{
			Type type = typeof(GameData).Assembly.GetType(name) ?? throw new ArgumentException("no object or class " + name);
			foreach (FieldInfo f in type.GetFields(BindingFlags.Public | BindingFlags.Static))
				Console.WriteLine("  " + f.Name + " = " + Text(f.GetValue(null)));
			return;
		}
		Transform t = go.transform;
		Console.WriteLine(name + " position " + t.position + " heading " + t.eulerAngles.y.ToString("F1") + " scale " + t.localScale
			+ " active " + go.activeInHierarchy);
		foreach (Component c in go.components.Skip(1))
		{
			// The component's public instance fields are listed first, then the public properties
			// it declares itself. DeclaredOnly leaves inherited properties out.
			var fields = c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance).Select(f => f.Name + "=" + Text(f.GetValue(c)))
				.Concat(c.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly).Select(p => p.Name + "=" + Text(p.GetValue(c))));
			Console.WriteLine("  " + c.GetType().Name + ": " + string.Join(", ", fields));
		}
	}

	static string Text(object value)
	{
		// Unity objects print by name and are not recursed into.
		if (value is Object o) return o == null ? "null" : o.name;
		// Strings are tested before IEnumerable; otherwise a string would print as a list of its
		// characters.
		if (value is string s) return "\"" + s.Replace("\n", "\\n") + "\"";
		// Dictionaries are tested before IEnumerable, because a dictionary is enumerable too and
		// would otherwise print as a list of entries.
		if (value is IDictionary d) return "{" + string.Join(", ", d.Keys.Cast<object>().Select(k => k + ": " + Text(d[k]))) + "}";
		if (value is IEnumerable e) return "[" + string.Join(", ", e.Cast<object>().Select(Text)) + "]";
		return value == null ? "null" : Convert.ToString(value, CultureInfo.InvariantCulture);
	}
}
