// The start: registers the scenes, loads scene 0 (or the one the argument names) and plays it from
// typed commands, one a line: tap, drag, type, wait, show, pause, resume, quit, load.
using System;
using System.Linq;
using System.Text;
using UnityEngine;

/// <summary>
/// Drives the game from typed commands: each acts on the loaded scene through Player and UICamera,
/// and most are followed by one frame unless paused.
/// </summary>
public static class Host
{
	// In the background: no frames run.
	static bool paused;

	public static void Main(string[] args)
	{
		GameScene.Register();
		Launch(args.Length > 0 ? int.Parse(args[0]) : 0);
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			// End of input and quit both fall through to Quit, so the quit messages and saving
			// happen either way.
			if (line.Trim() == "quit") break;
			Console.WriteLine(Run(line));
		}
		Quit();
		Console.WriteLine("quit");
	}

	// A new launch of the app with the save folder as it is.
	public static void Launch(int scene)
	{
		Player.Reset();
		paused = false;
		// Clears store handlers left by scripts of an earlier launch before the new scene's
		// scripts subscribe.
		UM_InAppPurchaseManager.Reset();
		Player.LoadScene(scene);
		// A first frame runs right after loading, so the first command meets a scene that has
		// already had one update.
		Player.Frame();
	}

	public static string Run(string line)
	{
		// Splits into at most three parts, and the third keeps its spaces: "type Form/Name two
		// words" puts "two words" in the field.
		var parts = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
		if (parts.Length == 0) return "";
		string arg = parts.Length > 1 ? parts[1] : null;
		string result;
		switch (parts[0])
		{
			case "tap":
				result = "tap " + arg + (Tap(arg) ? ": done" : ": refused");
				break;
			case "drag":
				result = "drag " + arg + (Drag(arg, float.Parse(parts[2])) ? ": done" : ": refused");
				break;
			case "type":
				var target = Find(arg);
				var input = target == null ? null : target.GetComponent<UIInput>();
				if (input == null) return "no input " + arg;
				input.value = parts.Length > 2 ? parts[2] : "";
				result = "typed into " + arg;
				break;
			case "wait":
				float seconds = float.Parse(arg);
				// When paused, the thread sleeps and no frame runs; otherwise Player.Run gets the
				// seconds, and no extra frame follows.
				if (paused) System.Threading.Thread.Sleep((int)(seconds * 1000));
				else Player.Run(seconds);
				return "waited " + arg + " s";
			case "show":
				result = Show(arg);
				break;
			case "pause":
				// Pause broadcasts before setting the flag, and resume clears it before
				// broadcasting, so pause runs no frame after it and resume does.
				Player.Broadcast("OnApplicationPause", true);
				paused = true;
				result = "paused";
				break;
			case "resume":
				paused = false;
				Player.Broadcast("OnApplicationPause", false);
				result = "resumed";
				break;
			case "load":
				Player.LoadScene(int.Parse(arg));
				result = "scene " + arg + " loaded";
				break;
			default:
				return "commands: tap PATH, drag PATH SECONDS, type PATH TEXT, wait SECONDS, show [PATH], pause, resume, quit, load N";
		}
		if (!paused) Player.Frame();
		return result;
	}

	public static void Quit()
	{
		Player.Broadcast("OnApplicationQuit", null);
		PlayerPrefs.Save();
	}

	// An active object by path ("a/b/c", matched at the end of its path) or name; NAME#k is the k-th match.
	public static GameObject Find(string path)
	{
		int k = 1;
		// Only a # after the first character splits off a count: "OK#2" is the second match, "#2"
		// is a plain name, and "OK#x" throws.
		int hash = path.LastIndexOf('#');
		if (hash > 0)
		{
			k = int.Parse(path.Substring(hash + 1));
			path = path.Substring(0, hash);
		}
		// The leading "/" on both sides matches whole names only: "b/c" fits "a/b/c" but not
		// "a/xb/c". When there are fewer than k matches, the result is null.
		return Player.AllObjects().Where(g => g.activeInHierarchy && ("/" + PathOf(g)).EndsWith("/" + path)).Skip(k - 1).FirstOrDefault();
	}

	public static string PathOf(GameObject go)
	{
		var t = go.transform;
		string path = t.name;
		while ((t = t.parent) != null) path = t.name + "/" + path;
		return path;
	}

	public static bool Tap(string path)
	{
		var go = Find(path);
		return go != null && UICamera.Tap(go);
	}

	public static bool Drag(string path, float seconds)
	{
		var go = Find(path);
		return go != null && UICamera.Drag(go, seconds);
	}

	public static string Show(string path)
	{
		var gm = GameManager.Instance;
		var text = new StringBuilder();
		if (gm != null)
		{
			text.AppendLine("screen: " + gm.myScreen + "   BP: " + gm.currency_free);
			var dialog = Build.Get(gm.dialogManager, "dEnum").ToString();
			if (dialog != "none") text.AppendLine("dialog: " + dialog);
		}
		var root = path == null ? null : Find(path);
		// A path that finds nothing lists all objects, as if no path were given.
		var objects = root == null ? Player.AllObjects() : root.transform.Walk();
		foreach (var go in objects.Where(g => g.activeInHierarchy))
		{
			var label = go.GetComponent<UILabel>();
			var sprite = go.GetComponent<UISprite>();
			var button = go.GetComponent<UIButton>();
			// An object is kept only if it is a button, has label text, or, under a found root,
			// has a sprite, so the whole-scene list leaves out bare sprites.
			if (button == null && (label == null || label.text == "") && (root == null || sprite == null)) continue;
			text.Append(PathOf(go));
			// Newlines are escaped so each object stays on one output line.
			if (label != null && label.text != "") text.Append(" \"" + label.text.Replace("\n", "\\n") + "\"");
			if (sprite != null && sprite.spriteName != "") text.Append(" [" + sprite.spriteName + "]");
			if (button != null) text.Append(button.isEnabled ? " (button)" : " (button off)");
			text.AppendLine();
		}
		return text.ToString().TrimEnd();
	}
}
