using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The host's part of the engine and the device: it registers the scenes and carries out one
/// command a line (frames, touches, tilt, typed text, messages from outside, static calls).
/// </summary>
public static class Host
{
	public static void RegisterScenes()
	{
		Application.RegisterScene("MainMenu", MainMenuScene.Build);
		Application.RegisterScene("Loading", LoadingScene.Build);
		Application.RegisterScene("Race", RaceScene.Build);
		for (int i = 1; i <= 5; i++)
			Application.RegisterScene("Level_A" + i, EscapeScene.Build);
		Application.RegisterScene("Prison", PrisonScene.Build);
		Application.RegisterScene("Tutorial", TutorialScene.Build);
	}

	/// <summary>
	/// Compared after every command, so a scene change made by any command, not only "load", is
	/// reported once.
	/// </summary>
	static string scene = "";

	public static void Execute(string line)
	{
		Command(line);
		if (Application.loadedLevelName != scene)
		{
			scene = Application.loadedLevelName;
			Console.WriteLine("Scene " + scene + " loaded.");
		}
	}

	static void Command(string line)
	{
		string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return;
		// Keeps the spacing inside the text after the command word, which words loses: for "type
		// a  b", rest is "a  b".
		string rest = line.Trim().Substring(words[0].Length).Trim();
		switch (words[0])
		{
			case "frames":
				Engine.Frames(int.Parse(words[1]));
				break;
			case "tap":
				if (ScreenPoint(words[1]) is Vector2 point) FingerGestures.Tap(point);
				break;
			case "drag":
				if (ScreenPoint(words[1]) is Vector2 from && ScreenPoint(words[2]) is Vector2 to) FingerGestures.Drag(from, to);
				break;
			case "tilt":
				Vector3 a = Input.acceleration;
				// Only x changes and y and z are kept. The invariant culture makes "0.5" parse the
				// same under any locale.
				Input.acceleration = new Vector3(float.Parse(words[1], CultureInfo.InvariantCulture), a.y, a.z);
				break;
			case "type":
				if (!GUI.fieldOpen) Console.WriteLine("No text field is open.");
				else { GUI.Type(rest); Engine.Frame(); }
				break;
			case "send":
				// The argument is every word after the third, joined by single spaces. With no
				// fourth word it is null.
				Send(words[1], words[2], words.Length > 3 ? string.Join(" ", words.Skip(3)) : null);
				break;
			case "call":
				Call(words[1], words.Skip(2).ToArray());
				break;
			case "load":
				Application.LoadLevel(words[1]);
				// One frame runs so the new scene has run before the next command.
				Engine.Frame();
				break;
			case "show":
				Show(words[1]);
				break;
			case "prefs":
				foreach (var pair in PlayerPrefs.All()) Console.WriteLine(pair.Key + " = " + pair.Value);
				break;
			default:
				Console.WriteLine("Unknown command: " + words[0]);
				break;
		}
	}

	/// <summary>A scene object by name, the active one first.</summary>
	static GameObject Named(string name)
	{
		// Among objects that share a name, an active one wins. Otherwise the order of
		// Engine.Objects decides.
		GameObject go = Engine.Objects.Where(o => o.name == name).OrderBy(o => o.activeInHierarchy ? 0 : 1).FirstOrDefault();
		if (go == null) Console.WriteLine("No object named " + name + ".");
		return go;
	}

	/// <summary>Where the object shows on the screen, through the camera that draws it, GUI cameras first.</summary>
	static Vector2? ScreenPoint(string name)
	{
		GameObject go = Named(name);
		if (go == null) return null;
		// Cameras other than the main one come first, deepest first, and the first that draws the
		// object's layer is taken. A GUI-layer object therefore goes through the GUI camera.
		Camera cam = Camera.allCameras.OrderBy(c => c == Camera.main ? 1 : 0).ThenByDescending(c => c.depth)
			.FirstOrDefault(c => (c.cullingMask & (1 << go.layer)) != 0);
		if (cam == null)
		{
			Console.WriteLine("No camera draws " + name + ".");
			return null;
		}
		Vector3 p = cam.WorldToScreenPoint(go.transform.position);
		return new Vector2(p.x, p.y);
	}

	static void Show(string name)
	{
		GameObject go = Named(name);
		if (go == null) return;
		string text = go.GetComponent<TextMesh>()?.text ?? go.GetComponent<UILabel>()?.text;
		Console.WriteLine(name + ": active " + go.activeInHierarchy + ", position " + go.transform.position
			+ ", rotation " + go.transform.eulerAngles + (text == null ? "" : ", text \"" + text + "\""));
	}

	static void Send(string objectName, string message, string arg)
	{
		// Refused before any lookup, so this message never reaches an object.
		if (message == "onPurcaseSuccess")
		{
			Console.WriteLine("Purchases come only from the billing service, which is not here: nothing is credited.");
			return;
		}
		GameObject go = Named(objectName);
		if (go == null) return;
		// If one overload takes an argument and another takes none, the one with the argument is
		// chosen. Methods with more parameters are ignored.
		MethodInfo m = go.GetComponents<MonoBehaviour>().SelectMany(b => b.GetType()
			.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
			.Where(x => x.Name == message && x.GetParameters().Length <= 1).OrderByDescending(x => x.GetParameters().Length).FirstOrDefault();
		ParameterInfo[] ps = m?.GetParameters() ?? new ParameterInfo[0];
		// The argument is converted only when the chosen method takes one parameter and an
		// argument was given. Otherwise the message goes out with null, even when no method
		// matched.
		go.SendMessage(message, ps.Length == 1 && arg != null ? Convert(arg, ps[0].ParameterType) : null);
	}

	static void Call(string target, string[] args)
	{
		int dot = target.LastIndexOf('.');
		// The type is looked up by its full name in the assembly that holds GameData. A target
		// with no dot gives no type.
		Type type = dot < 0 ? null : typeof(GameData).Assembly.GetType(target.Substring(0, dot));
		MethodInfo m = type?.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)
			.FirstOrDefault(x => x.Name == target.Substring(dot + 1) && x.GetParameters().Length == args.Length);
		if (m == null)
		{
			Console.WriteLine("No static method " + target + " taking " + args.Length + " arguments.");
			return;
		}
		ParameterInfo[] ps = m.GetParameters();
		object result = m.Invoke(null, args.Select((a, i) => Convert(a, ps[i].ParameterType)).ToArray());
		// Nothing is printed for a void method. A null result prints an empty line.
		if (m.ReturnType != typeof(void)) Console.WriteLine(result);
	}

	static object Convert(string value, Type type)
	{
		// Enum names match regardless of case.
		if (type.IsEnum) return Enum.Parse(type, value, true);
		if (type == typeof(string) || type == typeof(object)) return value;
		return System.Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
	}
}
