// The example host: starts the game at scene 0 and reads a player's commands from standard input,
// one a line ("#" starts a comment). It prints what the game does: Debug.Log, the stand-ins'
// requests and toasts, scene loads, and what "show" and "prefs" ask for.
//   <object path> <Method> [value]   a UI button press: SendMessage to that active object
//   key <KeyCode> | mouse <button> | swipe left|right | gui <button text> | focus true|false
//   frames <n>                       n frames at 60 a second
//   drive <n>                        the car drives n frames along its waypoints
//   hit <tag> <speed change>         the car collides with an object of that tag and slows by that much
//   touch <object path> [<by path>]  the car (or the other object) enters that trigger; both must be active
//   slide <object path> <value>      the player moves that active slider
//   slip <value>                     the wheels' sideways slip
//   show <object path>               active state, labels, sprites, sliders, audio and children
//   prefs                            the saved PlayerPrefs
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Program
{
	public static int Main()
	{
		Host.Echo = true;
		World.Start();
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			line = line.Trim();
			if (line.Length == 0 || line.StartsWith("#")) continue;
			Console.WriteLine("> " + line);
			Run(line);
		}
		Console.WriteLine(Host.Errors.Count + " errors");
		return Host.Errors.Count == 0 ? 0 : 1;
	}

	public static void Run(string line)
	{
		var words = line.Split(' ');
		string rest = string.Join(" ", words.Skip(1));
		switch (words[0])
		{
			case "key": Host.Key((KeyCode)Enum.Parse(typeof(KeyCode), rest)); Host.Frame(); return;
			case "mouse": Host.MouseUp(int.Parse(rest)); Host.Frame(); return;
			case "gui": Host.Gui(rest); Host.Frame(); return;
			case "focus": Host.Focus(bool.Parse(rest)); return;
			case "frames": Host.Frames(int.Parse(rest)); return;
			case "drive": World.Drive(int.Parse(rest)); return;
			case "slip": World.Slip(Number(rest)); return;
			case "hit": World.Hit(words[1], Number(words[2])); return;
			case "prefs": Console.WriteLine(Host.Prefs()); return;
			case "swipe":
				float to = rest == "left" ? 400 : 800;
				Host.Touches(new Touch { position = new Vector2(600, 300), phase = TouchPhase.Began });
				Host.Frames(6);
				Host.Touches(new Touch { position = new Vector2(to, 300), phase = TouchPhase.Ended });
				Host.Frame();
				return;
			case "touch":
				var parts = rest.Split(new[] { " by " }, StringSplitOptions.None);
				Host.Trigger(parts.Length > 1 ? Host.FindAny(parts[1]) : World.Car, Host.FindAny(parts[0]));
				return;
			case "show": Show(Host.FindAny(rest), ""); return;
			case "slide":
				int cut = rest.LastIndexOf(' ');
				var slider = GameObject.Find(rest.Substring(0, cut));
				if (slider) slider.GetComponent<UIProgressBar>().value = Number(rest.Substring(cut + 1));
				else Debug.LogError("no active object in: " + line);
				return;
		}
		// A press: the longest leading words that name an active object, then the method and value.
		for (int i = words.Length - 1; i > 0; i--)
		{
			var path = string.Join(" ", words.Take(i));
			var target = GameObject.Find(path);
			if (!target) continue;
			object value = null;
			if (i + 1 < words.Length)
			{
				var text = string.Join(" ", words.Skip(i + 1));
				value = int.TryParse(text, out int n) ? n : bool.TryParse(text, out bool b) ? b
					: float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : (object)text;
			}
			if (Sends(target, words[i])) Host.Press(path, words[i], value);
			else Debug.Log("refused: the button that sends " + words[i] + " is disabled or hidden");
			return;
		}
		Debug.LogError("no active object in: " + line);
	}

	static float Number(string text) => float.Parse(text, CultureInfo.InvariantCulture);

	static string Text(float value) => value.ToString("0.##", CultureInfo.InvariantCulture);

	/// <summary>
	/// Whether the menu's button could send this, as NGUI would: Next is disabled on a locked car,
	/// and the difficulty popup is only reached through it; a locked hill's select button is hidden.
	/// Other presses always go through.
	/// </summary>
	static bool Sends(GameObject target, string method)
	{
		var menu = target.GetComponent<MainMenu>();
		if (menu == null) return true;
		switch (method)
		{
			case "carSelectorNext":
			case "EasyLevelBtn":
			case "HardLevelBtn": return menu.nextButton.isEnabled && menu.nextButton.gameObject.activeInHierarchy;
			case "DecayedHillSelected": return menu.DecayedHillUnlocked.activeInHierarchy;
			case "WhiteHillSelected": return menu.WhiteHillUnlocked.activeInHierarchy;
		}
		return true;
	}

	static void Show(GameObject go, string indent)
	{
		if (!go)
		{
			Console.WriteLine(indent + "(none)");
			return;
		}
		var label = go.GetComponent<UILabel>();
		var sprite = go.GetComponent<UISprite>();
		var bar = go.GetComponent<UIProgressBar>();
		var audio = go.GetComponent<AudioSource>();
		Console.WriteLine(indent + go.name + (go.activeSelf ? "" : " (inactive)") + (label != null ? " text \"" + label.text + "\"" : "")
			+ (sprite != null ? " sprite \"" + sprite.spriteName + "\"" : "") + (bar != null ? " value " + Text(bar.value) : "")
			+ (audio != null ? " volume " + Text(audio.volume) + (audio.isPlaying ? " playing" : " not playing") : ""));
		if (indent.Length < 4)
			foreach (Transform child in go.transform) Show(child.gameObject, indent + "  ");
	}
}
