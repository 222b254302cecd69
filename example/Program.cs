// The host: plays the engine's part for the game's scripts. It loads "main", then reads one command a line.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using UnityEngine;

public static class Commands
{
	public static Action<string> Print = Console.WriteLine;

	/// <summary>Resets the engine, registers the scenes and loads main, as the player does at start-up.</summary>
	public static void Start()
	{
		Engine.Reset(typeof(UpdateNUI).Assembly);
		Scenes.Register();
		Engine.LoadScene("main");
		Engine.Frame();
	}

	/// <summary>Runs one command; false once the game has quit.</summary>
	public static bool Run(string line)
	{
		string[] w = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return true;
		try
		{
			switch (w[0])
			{
				case "click": Touch(Find(w[1]), true, true); break;
				case "press": Touch(Find(w[1]), true, false); break;
				case "release": Touch(Find(w[1]), false, true); break;
				case "key": Engine.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), w[1], true)); Engine.Frame(); break;
				case "mouse":
					Vector3 at = w.Length > 3 ? new Vector3(float.Parse(w[2], CultureInfo.InvariantCulture), float.Parse(w[3], CultureInfo.InvariantCulture), 0) : Input.mousePosition;
					Engine.ClickMouse(int.Parse(w[1]), at);
					Engine.Frame();
					break;
				case "sdk":
					if (w[1] == "88") Phone.GunPlugged = true;
					if (w[1] == "99") Phone.GunPlugged = false;
					Engine.SendToRoot("UI", "ReceiveSdkAction", w[1]);
					Engine.Frame();
					break;
				case "send":
					Find(w[1]).SendMessage(w[2], w.Length > 3 ? string.Join(" ", w.Skip(3)) : null, SendMessageOptions.RequireReceiver);
					Engine.Frame();
					break;
				case "aim": Aim(Find(w[1])); break;
				case "wait":
					float seconds = float.Parse(w[1], CultureInfo.InvariantCulture);
					// A stopped game only moves on by the wall clock (the death timer is one).
					if (Time.timeScale == 0f) Thread.Sleep((int)(seconds * 1000));
					Engine.Run(seconds);
					break;
				case "show": Show(w.Length > 1 ? w[1] : null); break;
				case "prefs":
					foreach (KeyValuePair<string, object> kv in PlayerPrefs.All.OrderBy(k => k.Key)) Print(kv.Key + " = " + kv.Value);
					break;
				case "quit": Application.Quit(); break;
				default: Print("unknown command: " + w[0]); break;
			}
		}
		catch (IndexOutOfRangeException) { Print("missing argument: " + line); }
		catch (FormatException) { Print("bad argument: " + line); }
		catch (ArgumentException e) { Print(e.Message); }
		return !Engine.HasQuit;
	}

	/// <summary>A GameObject by path from its root; "name#N" picks the N-th of several siblings with one name.</summary>
	public static GameObject Find(string path)
	{
		List<GameObject> level = Engine.Roots();
		GameObject found = null;
		foreach (string part in path.Split('/'))
		{
			string[] p = part.Split('#');
			List<GameObject> named = level.FindAll(g => g.name == p[0]);
			int index = p.Length > 1 ? int.Parse(p[1]) : 0;
			if (index >= named.Count) throw new ArgumentException("no such object: " + path);
			found = named[index];
			level = new List<GameObject>();
			foreach (Transform c in found.transform) level.Add(c.gameObject);
		}
		return found;
	}

	/// <summary>Touches a widget as NGUI does: only an active object whose collider is enabled takes it.</summary>
	static void Touch(GameObject g, bool press, bool release)
	{
		Collider c = g.GetComponent<Collider>();
		if (!g.activeInHierarchy || c == null || !c.enabled)
		{
			Print("not touchable: " + g.name);
			return;
		}
		Engine.Touch();
		if (press) g.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
		if (release)
		{
			g.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
			g.SendMessage("OnClick", null, SendMessageOptions.DontRequireReceiver);
		}
		Engine.Frame();
	}

	/// <summary>Turns the phone so that the first-person camera looks at the object.</summary>
	static void Aim(GameObject g)
	{
		Camera cam = Camera.main;
		if (cam == null) { Print("no camera to aim"); return; }
		Collider c = g.GetComponent<Collider>();
		Vector3 target = c != null ? c.bounds.center : g.transform.position;
		Transform t = cam.transform;
		Quaternion desired = Quaternion.LookRotation(target - t.position, Vector3.up);
		Quaternion parent = t.parent != null ? t.parent.rotation : Quaternion.identity;
		Engine.SetGyro(Quaternion.Inverse(parent) * desired * Quaternion.Inverse(new Quaternion(0, 0, 1, 0)));
		Engine.Frame();
	}

	/// <summary>Prints what is on screen under the path: labels, sprites, textures and sliders of active objects.</summary>
	static void Show(string path)
	{
		List<GameObject> roots = path == null ? Engine.Roots() : new List<GameObject> { Find(path) };
		foreach (GameObject r in roots) Show(r, r.name);
	}

	static void Show(GameObject g, string path)
	{
		if (!g.activeInHierarchy) return;
		UILabel label = g.GetComponent<UILabel>();
		if (label != null && label.enabled && label.text.Length > 0) Print(path + ": \"" + label.text + "\"");
		UISprite sprite = g.GetComponent<UISprite>();
		if (sprite != null && sprite.spriteName.Length > 0)
			Print(path + ": sprite " + sprite.spriteName + (sprite.alpha != 1f ? " alpha " + sprite.alpha.ToString("0.##", CultureInfo.InvariantCulture) : "")
				+ (sprite.fillAmount != 1f ? " fill " + sprite.fillAmount.ToString("0.##", CultureInfo.InvariantCulture) : ""));
		UITexture tex = g.GetComponent<UITexture>();
		if (tex != null && tex.enabled && tex.mainTexture != null) Print(path + ": texture " + tex.mainTexture.name);
		UISlider slider = g.GetComponent<UISlider>();
		if (slider != null) Print(path + ": slider " + slider.sliderValue.ToString("0.00", CultureInfo.InvariantCulture));
		List<GameObject> children = new List<GameObject>();
		foreach (Transform c in g.transform) children.Add(c.gameObject);
		foreach (GameObject c in children)
		{
			List<GameObject> same = children.FindAll(o => o.name == c.name);
			Show(c, path + "/" + c.name + (same.Count > 1 ? "#" + same.IndexOf(c) : ""));
		}
	}
}

public static class Program
{
	public static void Main(string[] args)
	{
		Commands.Start();
		string line;
		while (!Engine.HasQuit && (line = Console.ReadLine()) != null)
			if (!Commands.Run(line)) break;
		Application.Quit();
	}
}
