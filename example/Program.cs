// The start: loads level 0 and plays the commands typed on standard input, one a line, running
// frames after each (see README.md). Debug lines print as they come.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Program
{
	public static void Main(string[] args)
	{
		// Exactly two arguments, width then height, set a fullscreen resolution. Any other count
		// keeps the default.
		if (args.Length == 2)
			Screen.SetResolution(int.Parse(args[0]), int.Parse(args[1]), true);
		Levels.Register();
		Host.LoadLevel(0);
		// One frame runs before input is read, so level 0's scripts have started.
		Host.Frame();
		string line;
		// Stops at end of input or once the game has quit.
		while (!Host.HasQuit && (line = Console.ReadLine()) != null)
		{
			Console.WriteLine("> " + line);
			Commands.Run(line);
		}
	}
}

public static class Commands
{
	// Frames run after each input: 0.2 s of play.
	private const float settle = 0.2f;

	public static void Run(string line)
	{
		// Words are split on spaces, so names may contain single or repeated spaces.
		string[] words = line.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
			return;
		string command = words[0];
		bool placed = command == "drag" || command == "move";
		// drag and move end with two numbers, so the name is everything between. For example,
		// "drag Sir Sermy 30 -5" has five words, takes 5 - 3 = 2 and names "Sir Sermy".
		string name = string.Join(" ", words.Skip(1).Take(placed ? words.Length - 3 : words.Length - 1));
		GameObject target = null;
		// Only tap, show, drag and move look the name up. Tap and show with no name act on the
		// whole screen or scene.
		if ((placed || command == "tap" || command == "show") && name.Length > 0 && (target = Find(name)) == null)
		{
			Console.WriteLine("No object named " + name);
			return;
		}
		// "drag 3 4" takes zero words, leaves the name empty and ends here.
		if (placed && target == null)
		{
			Console.WriteLine(command + " OBJECT X Y");
			return;
		}
		// Number throws FormatException for a bad number and is caught. Other exceptions pass up
		// to Main.
		try
		{
			Play(command, name, target, words);
		}
		catch (FormatException)
		{
			Console.WriteLine("Not a number: " + line);
		}
	}

	private static void Play(string command, string name, GameObject target, string[] words)
	{
		switch (command)
		{
			case "tap":
				// With no target, the tap lands at half the width and 30% of the height, measured
				// from the bottom.
				Vector2? point = target == null ? new Vector2(Screen.width * 0.5f, Screen.height * 0.3f) : ScreenPoint(target);
				if (point == null)
					break;
				Host.TouchDown(point.Value);
				Host.TouchUp();
				Host.RunSeconds(settle);
				break;
			case "drag":
				Vector2? start = ScreenPoint(target);
				if (start == null)
					break;
				Vector2 move = new Vector2(Number(words[words.Length - 2]), Number(words[words.Length - 1]));
				// The drag is cut into moves of at most 10 pixels per axis. For example, 25, -5
				// gives ceil(2.5) = 3 moves at one third, two thirds and the full offset. A zero
				// drag still makes one move.
				int steps = Math.Max(1, (int)Math.Ceiling(Math.Max(Math.Abs(move.x), Math.Abs(move.y)) / 10f));
				Host.TouchDown(start.Value);
				for (int i = 1; i <= steps; i++)
					Host.TouchMove(new Vector2(start.Value.x + move.x * i / steps, start.Value.y + move.y * i / steps));
				Host.TouchUp();
				Host.RunSeconds(settle);
				break;
			case "key":
				// Only escape is known. Any other key falls to the unknown command message.
				if (name != "escape")
					goto default;
				Host.PressKey(KeyCode.Escape);
				Host.RunSeconds(settle);
				break;
			case "move":
				// Keeps the object's z and sets only its x and y.
				Host.Place(target, new Vector3(Number(words[words.Length - 2]), Number(words[words.Length - 1]), target.transform.position.z));
				Host.RunSeconds(settle);
				break;
			case "wait":
				// "wait" with no number parses an empty string, which throws and prints "Not a
				// number".
				Host.RunSeconds(Number(name));
				break;
			case "ad":
				Reign.InterstitialAd ad = Reign.InterstitialAdManager.OnScreen;
				if (ad == null || (name != "close" && name != "click"))
				{
					Console.WriteLine(ad == null ? "No ad on screen" : "ad close or ad click");
					break;
				}
				if (name == "close")
					ad.Close();
				else
					ad.Click();
				Host.RunSeconds(settle);
				break;
			case "show":
				Show(target);
				break;
			default:
				Console.WriteLine("Unknown command: " + string.Join(" ", words));
				break;
		}
	}

	// By name, then by name as a clone, then by tag; active objects only.
	public static GameObject Find(string name)
	{
		List<GameObject> scene = Host.Scene.FindAll(go => go.activeInHierarchy);
		// Returns the first match in Host.Scene order, so a tag such as "Player" finds the first
		// active tagged object.
		return scene.Find(go => go.name == name) ?? scene.Find(go => go.name == name + "(Clone)") ?? scene.Find(go => go.tag == name);
	}

	// Where the object's collider, or else the object, shows on screen; null when off screen.
	public static Vector2? ScreenPoint(GameObject target)
	{
		Vector3 world = target.transform.position;
		BoxCollider box = target.GetComponent<BoxCollider>();
		if (box != null)
		{
			Vector3 scale = target.transform.localScale;
			// The box centre is scaled only by the object's own x and y scale. Rotation and parent
			// scale are not applied.
			world = world + new Vector3(box.center.x * scale.x, box.center.y * scale.y, 0f);
		}
		List<GameObject> cameras = Host.Scene.FindAll(go => go.activeInHierarchy && go.camera != null);
		// Cameras are tried from the end of the scene list. The first one that puts the point
		// within the screen rectangle wins.
		for (int i = cameras.Count - 1; i >= 0; i--)
		{
			Vector3 point = cameras[i].camera.WorldToScreenPoint(world);
			if (point.x >= 0f && point.x <= Screen.width && point.y >= 0f && point.y <= Screen.height)
				return point;
		}
		Console.WriteLine(target.name + " is off screen");
		return null;
	}

	private static float Number(string word)
	{
		// InvariantCulture makes "0.5" parse with a point whatever the system locale.
		return float.Parse(word, CultureInfo.InvariantCulture);
	}

	// The scene as text: active objects with positions, texts and what plays, then the state.
	private static void Show(GameObject target)
	{
		if (target != null)
			Describe(target.transform, "");
		else
			foreach (GameObject go in Host.Scene)
				if (go.transform.parent == null)
					Describe(go.transform, "");
		Reign.InterstitialAd ad = Reign.InterstitialAdManager.OnScreen;
		Console.WriteLine("level " + Application.loadedLevel + ", time scale " + Time.timeScale + ", volume " + AudioListener.volume
			+ ", coins " + PlayerPrefs.GetInt("Coins", 0) + (ad == null ? "" : ", ad on screen: " + ad.UnitID));
		// Only the last five played entries are shown.
		Console.WriteLine("played: " + string.Join(", ", Host.Played.Skip(Math.Max(0, Host.Played.Count - 5))));
		Console.WriteLine("prefs: " + string.Join(", ", Host.Prefs.Select(p => p.Key + "=" + p.Value)));
	}

	private static void Describe(Transform t, string indent)
	{
		// Skipping an inactive object also skips its whole subtree.
		if (!t.gameObject.activeInHierarchy)
			return;
		// Later parts are added only when they differ from the default, so a plain object prints
		// just its name and position.
		string line = indent + t.gameObject.name + " " + t.position;
		TextMesh text = t.GetComponent<TextMesh>();
		if (text != null && text.text.Length > 0)
			line += " \"" + text.text.Replace("\n", " ") + "\"";
		AudioSource source = t.GetComponent<AudioSource>();
		if (source != null && source.isPlaying)
			line += " playing " + source.clip.name;
		MeshFilter filter = t.GetComponent<MeshFilter>();
		if (filter != null && filter.mesh != null)
			line += " mesh " + filter.mesh.name;
		Renderer renderer = t.GetComponent<Renderer>();
		if (renderer != null && !renderer.enabled)
			line += " hidden";
		if (renderer != null && renderer.material.color.a < 1f)
			line += " alpha " + renderer.material.color.a;
		Vector3 rotation = t.localEulerAngles, scale = t.localScale;
		if (rotation.x != 0f || rotation.y != 0f || rotation.z != 0f)
			line += " rotation " + rotation;
		if (scale.x != 1f || scale.y != 1f || scale.z != 1f)
			line += " scale " + scale;
		if (t.camera != null)
			line += " size " + t.camera.orthographicSize;
		if (t.hingeJoint != null)
			line += " spring " + t.hingeJoint.spring.targetPosition + " force " + t.hingeJoint.spring.spring;
		Console.WriteLine(line);
		for (int i = 0; i < t.childCount; i++)
			Describe(t.GetChild(i), indent + "  ");
	}
}
