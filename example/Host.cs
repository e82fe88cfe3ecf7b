// The host's part, which Unity plays in the game: it registers the scenes and prefabs, loads Menu and turns the
// start's commands into input, frames and a view of the scene. No rule of the game lives here.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Host
{
	public static void Start()
	{
		// Prefabs, then gameplay, then the four scenes are registered, and Menu is requested last;
		// the closing Step runs one frame before the first command is read.
		Engine.Restart();
		Engine.Build(Prefabs.Register);
		Engine.Build(Gameplay.Register);
		Engine.AddScene("Menu", Scenes.Menu);
		Engine.AddScene("ChoseMap", Scenes.ChoseMap);
		Engine.AddScene("Shop", Scenes.Shop);
		Engine.AddScene("GamePlay", Gameplay.Scene);
		Engine.LoadLevel("Menu");
		Engine.Step();
	}

	static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }
	/// <summary>
	/// The invariant culture fixes '.' as the decimal point, and AllowThousands accepts a comma, so
	/// "1,000" passes here and Number reads it as 1000. Number's float.Parse uses the same Float
	/// and thousands styles by default.
	/// </summary>
	static bool IsNumber(string s) { float f; return float.TryParse(s, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out f); }

	// One command of the start; false once the program is to end.
	public static bool Run(string line)
	{
		// Runs of spaces give no empty words, so "tap  1   2" gives three words. A blank line does
		// nothing and keeps the program running.
		string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return true;
		switch (words[0])
		{
			case "click":
				if (words.Length < 2) goto default;
				// Only active objects with a tk2dUIItem count, and where several share the name,
				// the last one in SceneObjects order is clicked.
				tk2dUIItem item = Engine.SceneObjects().Where(o => o.name == words[1] && o.activeInHierarchy && o.GetComponent<tk2dUIItem>() != null)
					.Select(o => o.GetComponent<tk2dUIItem>()).LastOrDefault();
				if (item == null) Console.WriteLine("No button " + words[1] + " here");
				else if (!item.Click()) Console.WriteLine(words[1] + " can't be clicked");
				// A frame runs even when no button was found or it refused the click.
				Engine.Step();
				break;
			case "tap":
				if (words.Length < 3 || !IsNumber(words[1]) || !IsNumber(words[2])) goto default;
				// Press holds the pointer at the point for one frame, and the next line releases
				// it in place. The first Step then reads as GetMouseButtonDown and the second as
				// GetMouseButtonUp.
				Press(new Vector3(Number(words[1]), Number(words[2]), 0));
				Input.SetMouse(Input.mousePosition, false);
				Engine.Step();
				break;
			case "drag":
				if (words.Length < 4 || !IsNumber(words[2]) || !IsNumber(words[3])) goto default;
				GameObject go = GameObject.Find(words[1]);
				if (go == null) { Console.WriteLine("No " + words[1] + " here"); break; }
				// The press starts on the named object's position. A held frame at the target
				// follows, then the release there.
				Press(go.transform.position);
				Press(new Vector3(Number(words[2]), Number(words[3]), 0));
				Input.SetMouse(Input.mousePosition, false);
				Engine.Step();
				break;
			case "key":
				// Escape is pressed whatever word follows "key".
				Input.PressKey(KeyCode.Escape);
				Engine.Step();
				break;
			case "wait":
				if (words.Length < 2 || !IsNumber(words[1])) goto default;
				// Seconds become frames at 60 per second, rounded, so "wait 0.2" runs 12 Steps and
				// "wait 2" runs 120.
				Engine.Step((int)Math.Round(Number(words[1]) * 60));
				break;
			case "show":
				Show();
				break;
			case "quit":
				return false;
			default:
				Console.WriteLine("Commands: click NAME, tap X Y, drag NAME X Y, key escape, wait SECONDS, show, quit");
				break;
		}
		// Application.Quit in the game sets Engine.quit, which ends the loop here as "quit" does.
		return !Engine.quit;
	}

	static void Press(Vector3 at)
	{
		Input.SetMouse(at, true);
		Engine.Step();
	}

	static void Show()
	{
		Console.WriteLine("== " + Engine.loadedLevel + " ==");
		foreach (GameObject go in Engine.SceneObjects().Where(o => o.activeInHierarchy))
		{
			// The tag is printed only when it is not "Untagged".
			string line = go.name + (go.tag != "Untagged" ? " [" + go.tag + "]" : "") + " at " + go.transform.position;
			tk2dTextMesh text = go.GetComponent<tk2dTextMesh>();
			if (text != null) line += " text \"" + text.text.Replace("\n", " ") + "\"";
			tk2dBaseSprite sprite = go.GetComponent<tk2dBaseSprite>();
			if (sprite != null && sprite.CurrentSpriteName != "") line += " sprite \"" + sprite.CurrentSpriteName + "\"";
			if (sprite is tk2dSlicedSprite) line += " bar " + ((tk2dSlicedSprite)sprite).dimensions.x.ToString("0.#");
			tk2dUIScrollableArea scroll = go.GetComponent<tk2dUIScrollableArea>();
			if (scroll != null) line += " value " + scroll.Value.ToString("0.##");
			SpriteRenderer renderer = go.GetComponent<SpriteRenderer>();
			if (renderer != null && renderer.sprite != null) line += " sprite \"" + renderer.sprite.name + "\"";
			Console.WriteLine("  " + line);
		}
		if (GUI.label != null) Console.WriteLine("GUI label: " + GUI.label.Replace("\n", " | "));
		// The save file is printed raw, as ES2 wrote it.
		Console.WriteLine("Saved: " + (System.IO.File.Exists(ES2.file) ? System.IO.File.ReadAllText(ES2.file) : "nothing"));
		// PlayerPrefs.GetInt gives 0 for "sound" when it was never set.
		Console.WriteLine("Time scale: " + Time.timeScale + ", sound " + PlayerPrefs.GetInt("sound"));
	}
}
