// The start: builds the scenes, loads Main and plays it with the commands read from standard input.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using UnityEngine;

public static class Program
{
	/// <summary>
	/// Help text that Command prints for any line it cannot parse; the listed words are the only
	/// verbs it accepts.
	/// </summary>
	const string Commands = "commands: click <path>, tap <x> <y>, drag <x> <y> <left|right|up|down>, key escape, wait <seconds>, show [path], quit";
	/// <summary>
	/// Set only by --offline; read by SetOffline after startup and after every command.
	/// </summary>
	static bool offline;

	public static int Main(string[] args)
	{
		return Run(args, Console.In);
	}

	// options: --prefs <file> (default playerprefs.txt), --offline; starts from a clean engine (Host.Reset)
	public static int Run(string[] args, TextReader input)
	{
		// Relative paths are resolved against the current directory before Host keeps them.
		string prefs = "playerprefs.txt";
		offline = false;
		for (int i = 0; i < args.Length; i++)
		{
			// A trailing --prefs with no file after it fails the first test and falls through to
			// the usage message, so the run exits with 2.
			if (args[i] == "--prefs" && i + 1 < args.Length) prefs = args[++i];
			else if (args[i] == "--offline") offline = true;
			else { Host.Output("usage: start [--prefs <file>] [--offline]"); return 2; }
		}
		// Reset comes before registering the scenes and loading Main, so every run starts from an
		// empty engine.
		Host.Reset();
		Host.PrefsPath = Path.GetFullPath(prefs);
		MainScene.Register();
		GameScene.Register();
		Host.LoadScene("Main");
		Host.Frame();
		// Objects from Main exist only after that first frame, so the offline status can be forced
		// from here on.
		SetOffline();
		// Together with the frame already played, this makes the start last one second of game
		// time before any command is read.
		Host.Run(1f - Host.DeltaTime);

		string line;
		// Reading ends at the end of input, on "quit", or when the game sets Host.Quit; the prefs
		// are saved in every case.
		while (!Host.Quit && (line = input.ReadLine()) != null)
		{
			line = line.Trim();
			if (line.Length == 0) continue;
			Host.Output("> " + line);
			if (line == "quit") break;
			Host.Run(Command(line));
			// A command can create objects that carry a verifier, so the offline status is forced
			// again after each one.
			SetOffline();
		}
		PlayerPrefs.Save();
		return 0;
	}

	// runs one command; returns the game time to play after it
	public static float Command(string line)
	{
		// A null separator splits on any whitespace. The line is trimmed and non-empty, so w[0]
		// always exists.
		string[] w = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		// rest keeps inner spaces, so a click or show path may contain names with spaces.
		string rest = line.Substring(w[0].Length).Trim();
		float x, y, seconds;
		// "wait -1" fails the seconds >= 0 test and prints the help. Like every command except
		// wait, the help still plays 0.1 s afterwards.
		if (w[0] == "click" && rest.Length > 0) Click(rest);
		else if (w[0] == "tap" && w.Length == 3 && Num(w[1], out x) && Num(w[2], out y)) Tap(x, y);
		else if (w[0] == "drag" && w.Length == 4 && Num(w[1], out x) && Num(w[2], out y) && Dir(w[3]) != Vector3.zero) Drag(x, y, Dir(w[3]));
		else if (w[0] == "key" && rest == "escape") Host.KeyUp(KeyCode.Escape);
		else if (w[0] == "wait" && w.Length == 2 && Num(w[1], out seconds) && seconds >= 0) return seconds;
		else if (w[0] == "show") Show(rest);
		else Host.Output(Commands);
		return 0.1f;
	}

	static bool Num(string s, out float f)
	{
		// Invariant culture makes "1.5" parse the same on every system locale.
		return float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out f);
	}

	static Vector3 Dir(string s)
	{
		switch (s)
		{
			case "left": return new Vector3(-1f, 0f, 0f);
			case "right": return new Vector3(1f, 0f, 0f);
			case "up": return new Vector3(0f, 1f, 0f);
			case "down": return new Vector3(0f, -1f, 0f);
		}
		// Zero marks an unknown direction, and Command rejects the drag on that basis.
		return Vector3.zero;
	}

	// the InternetReachabilityVerifier reports not verified with --offline
	static void SetOffline()
	{
		if (!offline) return;
		// Inactive objects are included, so a verifier is already offline when its object is shown
		// later.
		foreach (GameObject go in All(false))
		{
			InternetReachabilityVerifier irv = go.GetComponent<InternetReachabilityVerifier>();
			if (irv != null) irv.status = InternetReachabilityVerifier.Status.Offline;
		}
	}

	// ---- input, as NGUI sends it ----

	static void Click(string path)
	{
		GameObject go = FindPath(path);
		if (go == null) { Host.Output("click: no object " + path); return; }
		if (!go.activeInHierarchy) { Host.Output("click: " + path + " is inactive"); return; }
		BoxCollider box = go.GetComponent<BoxCollider>();
		// An object without a collider can still be clicked; only a disabled collider blocks it.
		if (box != null && !box.enabled) { Host.Output("click: " + path + " has its collider disabled"); return; }
		// The object's world position serves as the press point, as if the tap hit its centre.
		Vector3 point = go.transform.position;
		Press(go, point, true);
		Press(go, point, false);
		Clicked(go);
	}

	static void Tap(float x, float y)
	{
		Vector3 point = new Vector3(x, y, 0f);
		GameObject go = HitAt(point);
		if (go == null) { Host.Output("tap: nothing at " + point); return; }
		Press(go, point, true);
		Press(go, point, false);
		Clicked(go);
	}

	// press at the point, drag one block size that way, release there
	static void Drag(float x, float y, Vector3 dir)
	{
		Vector3 point = new Vector3(x, y, 0f);
		GameObject go = HitAt(point);
		if (go == null) { Host.Output("drag: nothing at " + point); return; }
		Press(go, point, true);
		point = point + dir * GlobalDefine.blockSize;
		// The point moves before OnDragEnd so the handler reads the end point. "drag 10 20 right"
		// ends at (10 + blockSize, 20). No click follows a drag.
		UICamera.lastHit.point = point;
		if (go.activeInHierarchy)
			go.SendMessage("OnDragEnd");
		Press(go, point, false);
	}

	static void Press(GameObject go, Vector3 point, bool pressed)
	{
		// The point is set even when the object is inactive and nothing else happens.
		UICamera.lastHit.point = point;
		if (!go.activeInHierarchy) return;
		go.SendMessage("OnPress", pressed);
		UIEventTrigger trigger = go.GetComponent<UIEventTrigger>();
		// The trigger's onPress runs on the press down only.
		if (trigger != null && pressed) Execute(trigger.onPress);
	}

	static void Clicked(GameObject go)
	{
		if (!go.activeInHierarchy) return;
		go.SendMessage("OnClick");
		UIButton button = go.GetComponent<UIButton>();
		// A disabled button still receives OnClick by message, but its onClick list is skipped.
		if (button != null && button.isEnabled) Execute(button.onClick);
		UIEventTrigger trigger = go.GetComponent<UIEventTrigger>();
		if (trigger != null) Execute(trigger.onClick);
	}

	// an exception in a handler is logged, as the engine does
	static void Execute(List<EventDelegate> list)
	{
		// An exception stops the rest of that list. The inner exception of a reflective call is
		// logged, so the handler's own error shows.
		try { EventDelegate.Execute(list); }
		catch (Exception e) { Debug.LogException(e is TargetInvocationException && e.InnerException != null ? e.InnerException : e); }
	}

	// the topmost (last in depth-first order) active object whose enabled BoxCollider holds the point
	static GameObject HitAt(Vector3 point)
	{
		GameObject hit = null;
		// Later objects overwrite hit, so among overlapping colliders the last one in depth-first
		// order wins.
		foreach (GameObject go in All(true))
		{
			BoxCollider box = go.GetComponent<BoxCollider>();
			if (box == null || !box.enabled) continue;
			Vector3 scale = go.transform.lossyScale;
			Vector3 center = go.transform.position + Vector3.Scale(box.center, scale);
			Vector3 size = Vector3.Scale(box.size, scale);
			// Edges count, and Abs allows for negative scale. A 100x100 box at (0, 0) with scale 1
			// is hit at (50, 0) but not at (51, 0).
			if (Math.Abs(point.x - center.x) <= Math.Abs(size.x) / 2 && Math.Abs(point.y - center.y) <= Math.Abs(size.y) / 2) hit = go;
		}
		return hit;
	}

	// every object (or every active one) from the roots, depth first
	static List<GameObject> All(bool activeOnly)
	{
		List<GameObject> list = new List<GameObject>();
		// The roots are copied first, so a root created while the list is built does not disturb
		// the loop.
		foreach (GameObject root in Host.Roots.ToArray()) Collect(root, activeOnly, list);
		return list;
	}

	static void Collect(GameObject go, bool activeOnly, List<GameObject> list)
	{
		// An inactive object cuts off its whole subtree when only active objects are wanted.
		if (activeOnly && !go.activeInHierarchy) return;
		list.Add(go);
		foreach (Transform t in go.transform) Collect(t.gameObject, activeOnly, list);
	}

	// "/"-separated names from a root object; an active match wins
	static GameObject FindPath(string path)
	{
		// The first name must be a root's name; "Main/Panel/Play" walks from the root named Main.
		string[] names = path.Split('/');
		GameObject found = null;
		foreach (GameObject root in Host.Roots.ToArray())
		{
			GameObject go = Walk(root, names, 0);
			if (go != null && go.activeInHierarchy) return go;
			// With no active match, the first inactive match in root order is returned, so callers
			// can report it as inactive.
			if (found == null) found = go;
		}
		return found;
	}

	static GameObject Walk(GameObject go, string[] names, int i)
	{
		if (go.name != names[i]) return null;
		if (i == names.Length - 1) return go;
		GameObject found = null;
		foreach (Transform t in go.transform)
		{
			GameObject g = Walk(t.gameObject, names, i + 1);
			if (g != null && g.activeInHierarchy) return g;
			if (found == null) found = g;
		}
		return found;
	}

	// ---- show: an inspector view ----

	static void Show(string path)
	{
		if (path.Length == 0)
		{
			// With no path, every active root is printed; inactive roots are left out.
			foreach (GameObject root in Host.Roots.ToArray()) if (root.activeInHierarchy) Show(root, 0);
			return;
		}
		GameObject go = FindPath(path);
		if (go == null) Host.Output("show: no object " + path);
		else if (!go.activeInHierarchy) Host.Output("show: " + path + " is inactive");
		else Show(go, 0);
	}

	static void Show(GameObject go, int depth)
	{
		string indent = new string(' ', depth * 2);
		Host.Output(indent + go.name + " local=" + go.transform.localPosition + " world=" + go.transform.position);
		foreach (Component c in go.GetComponents<Component>())
			if (!(c is Transform)) Host.Output(indent + "  [" + c.GetType().Name + "]" + Fields(c));
		// Inactive children and their subtrees are not printed.
		foreach (Transform t in go.transform) if (t.gameObject.activeInHierarchy) Show(t.gameObject, depth + 1);
	}

	// enabled, plain public fields (numbers, strings, bools, enums, colours, vectors, texture names, list counts)
	// and the NGUI stand-in's public properties
	static string Fields(Component c)
	{
		StringBuilder sb = new StringBuilder();
		if (c is Behaviour) sb.Append(" enabled=" + ((Behaviour)c).enabled);
		foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			string v = Value(f.FieldType, f.GetValue(c));
			if (v != null) sb.Append(" " + f.Name + "=" + v);
		}
		foreach (PropertyInfo p in c.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
		{
			Type d = p.DeclaringType;
			// Only readable, non-indexed properties of types without a namespace from the UIWidget
			// assembly are listed; engine properties stay out.
			if (d.Assembly != typeof(UIWidget).Assembly || d.Namespace != null || !p.CanRead || p.GetIndexParameters().Length > 0) continue;
			string v = Value(p.PropertyType, p.GetValue(c));
			if (v != null) sb.Append(" " + p.Name + "=" + v);
		}
		return sb.ToString();
	}

	static string Value(Type t, object v)
	{
		// Floats keep at most three decimals, so 0.12345 prints "0.123" and 2 prints "2".
		if (t == typeof(float)) return ((float)v).ToString("0.###", CultureInfo.InvariantCulture);
		if (t.IsPrimitive || t.IsEnum) return Convert.ToString(v, CultureInfo.InvariantCulture);
		if (t == typeof(string)) return v == null ? "null" : "\"" + v + "\"";
		if (t == typeof(Color) || t == typeof(Vector3) || t == typeof(Vector4)) return v.ToString();
		if (typeof(Texture).IsAssignableFrom(t)) return (Texture)v == null ? "null" : ((Texture)v).name;
		// A collection prints its count only, so a list of three items shows "[3]".
		if (t.IsArray || (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))) return v == null ? "null" : "[" + ((ICollection)v).Count + "]";
		// Null means the type is not shown, and Fields skips that member.
		return null;
	}
}
