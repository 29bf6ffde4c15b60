/*
 * Drives the game from typed text and reports what is on screen. Boot calls Host.Frame until
 * Application.loadedLevelName reads GameScene, printing each new scene name and each new loading
 * percentage along the way. Run splits a line on spaces and picks a Host input call, a SendMessage
 * or a level load by the first word, then calls Host.Frame once. Show lists the visible components
 * under one active object or across the loaded scene. A missing word or an unreadable number
 * prints "cannot read" instead of throwing.
 */
using System;
using System.Globalization;
using System.IO;
using UnityEngine;

/// <summary>
/// The player's typed commands: the device and the screen, nothing more. Each command but wait,
/// show and quit acts and then plays one frame.
/// </summary>
public static class Commands
{
	/// <summary>Plays from Splash through Loading until GameScene has settled, telling each step.</summary>
	public static void Boot(TextWriter output)
	{
		// Both start as null, so the first scene name and the first progress text always print.
		string scene = null, progress = null;
		// The loop stops after 600 frames, when the game asks to quit, or when GameScene is
		// reached.
		for (int frame = 0; frame < 600 && !Host.QuitRequested; frame++)
		{
			// Prints a scene name only when it differs from the last one printed, so Splash,
			// Loading and GameScene each appear once as they take over.
			if (scene != Application.loadedLevelName)
			{
				scene = Application.loadedLevelName;
				output.WriteLine("scene: " + scene);
			}
			LoadingScene loading = UnityEngine.Object.FindObjectOfType<LoadingScene>();
			// The loading text is searched for on every frame, and a line is printed only when
			// that text changes.
			if (loading != null && loading.completion.text != progress)
			{
				progress = loading.completion.text;
				output.WriteLine("loading:" + progress);
			}
			// Breaks before calling Host.Frame, so GameScene gets no extra frame here.
			if (scene == "GameScene")
				break;
			Host.Frame();
		}
		// Host.Run(2) runs whichever way the loop ended: on GameScene, on quit, or after 600
		// frames.
		Host.Run(2);
	}

	/// <summary>Runs one command line; false when the player quits.</summary>
	public static bool Run(string line, TextWriter output)
	{
		// RemoveEmptyEntries removes empty words, so "press   space" gives ["press", "space"].
		string[] words = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
			return true;
		// A missing word (words[1] on "load" alone) or a bad number (float.Parse on "x") lands in
		// the catch below. There the line is reported, and no frame is played.
		try
		{
			switch (words[0])
			{
				// quit, wait and show return here without calling Host.Frame.
				case "quit":
					return false;
				case "wait":
					Host.Run(Number(words[1]));
					return true;
				case "show":
					Show(words.Length > 1 ? words[1] : null, output);
					return true;
				case "send":
					GameObject target = GameObject.Find(words[1]);
					if (target == null)
					{
						output.WriteLine("no active object named " + words[1]);
						return true;
					}
					// Every word after the method name is joined back with single spaces into one
					// argument. "send Player SetSpeed 2.5" passes the float 2.5, and "send Sign
					// SetText hello world" passes the string "hello world".
					if (words.Length > 3)
						target.SendMessage(words[2], Argument(string.Join(" ", words, 3, words.Length - 3)));
					else
						target.SendMessage(words[2]);
					break;
				case "press":
					Host.PressKey(Input.KeyFromName(words[1]));
					break;
				case "hold":
				case "release":
					// One call serves both commands: hold sets the key down (true) and release
					// sets it up (false).
					Host.SetKey(Input.KeyFromName(words[1]), words[0] == "hold");
					break;
				case "axis":
					// The axis name is every word between the command and the last word, so "axis
					// Mouse X 0.5" sets "Mouse X" to 0.5. A lone "axis" gives a count of -1, which
					// Join rejects with an ArgumentException.
					Host.SetAxis(string.Join(" ", words, 1, words.Length - 2), Number(words[words.Length - 1]));
					break;
				case "mouse":
					// The fourth word is required. "down" gives true, "up" gives false, and any
					// other word gives null.
					Host.SetMouse(new Vector2(Number(words[1]), Number(words[2])), words[3] == "down" ? true : words[3] == "up" ? (bool?)false : null);
					break;
				case "tilt":
					Host.SetAcceleration(new Vector3(Number(words[1]), Number(words[2]), Number(words[3])));
					break;
				case "gui":
					// The button label comes from the raw line, not the words, so inner spaces are
					// kept: "gui  Play Now" becomes "Play Now". A bare "gui" fails in Substring
					// and ends up as "cannot read".
					Host.PressGUIButton(line.Trim().Substring(4).Trim());
					break;
				case "load":
					Application.LoadLevel(words[1]);
					break;
				default:
					output.WriteLine("unknown command: " + words[0]);
					return true;
			}
		}
		catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException || e is ArgumentException)
		{
			output.WriteLine("cannot read: " + line.Trim());
			return true;
		}
		// Every command that reaches the end of the switch plays exactly one frame.
		Host.Frame();
		return true;
	}

	/// <summary>
	/// Two decimals in the invariant culture: (1, 2.5, -3) prints as "(1.00, 2.50, -3.00)".
	/// </summary>
	static string Format(Vector3 v) { return string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", v.x, v.y, v.z); }

	/// <summary>
	/// The invariant culture means "0.5" parses on any machine and "0,5" is rejected with a
	/// FormatException.
	/// </summary>
	static float Number(string word) { return float.Parse(word, CultureInfo.InvariantCulture); }

	/// <summary>
	/// Parsing is tried from the narrowest type down. "true" gives a bool and "3" gives the int 3
	/// rather than a float. "3.5" gives a float, and anything else stays a string.
	/// </summary>
	static object Argument(string word)
	{
		bool flag;
		int whole;
		float number;
		if (bool.TryParse(word, out flag))
			return flag;
		if (int.TryParse(word, NumberStyles.Integer, CultureInfo.InvariantCulture, out whole))
			return whole;
		if (float.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out number))
			return number;
		return word;
	}

	static string Format(float f) { return f.ToString("F2", CultureInfo.InvariantCulture); }

	/// <summary>What the screen shows under the object (or everywhere): labels, sprites, textures, text meshes,
	/// sliders, popup lists and the cameras that are on; everywhere the GUI of the last frame; under an
	/// object where it is, its scale, renderers, lights and lens flares.</summary>
	public static void Show(string name, TextWriter output)
	{
		// A null name means the whole scene; a name that no active object matches prints an error
		// and lists nothing.
		GameObject root = name != null ? GameObject.Find(name) : null;
		if (name != null && root == null)
		{
			output.WriteLine("no active object named " + name);
			return;
		}
		if (root != null)
			output.WriteLine(root.name + " position " + Format(root.transform.position) + " rotation " + Format(root.transform.eulerAngles)
				+ (root.transform.localScale != Vector3.one ? " scale " + Format(root.transform.localScale) : ""));
		else
			output.WriteLine("scene " + Application.loadedLevelName);
		// With an object, only its subtree is searched; without one, every component the engine
		// finds is searched.
		Component[] shown = root != null ? root.GetComponentsInChildren<Component>() : UnityEngine.Object.FindObjectsOfType<Component>();
		foreach (Component c in shown)
		{
			// Each component prints at most once, under the first kind it matches. Disabled labels
			// and cameras are skipped, while disabled sprites and textures print with "(hidden)".
			// Renderers, lights and flares are listed only under a named object.
			if (c is UILabel && ((UILabel)c).enabled)
				output.WriteLine("  label " + c.name + ": " + ((UILabel)c).text);
			else if (c is UISprite)
				output.WriteLine("  sprite " + c.name + ": " + ((UISprite)c).spriteName + (((UISprite)c).enabled ? "" : " (hidden)"));
			else if (c is UITexture)
				output.WriteLine("  texture " + c.name + (((UITexture)c).enabled ? "" : " (hidden)"));
			else if (c is TextMesh)
				output.WriteLine("  text " + c.name + ": " + ((TextMesh)c).text);
			else if (c is UISlider)
				output.WriteLine("  slider " + c.name + ": " + Format(((UISlider)c).value));
			else if (c is UIPopupList)
				output.WriteLine("  popup " + c.name + ": " + ((UIPopupList)c).value);
			else if (c is Camera && ((Camera)c).enabled)
				output.WriteLine("  camera " + c.name + (((Camera)c).targetTexture != null ? " into " + ((Camera)c).targetTexture.name : ""));
			else if (root != null && c is MeshRenderer)
				output.WriteLine("  renderer " + c.name + ": " + (((Renderer)c).sharedMaterial != null ? ((Renderer)c).sharedMaterial.name : "none") + (((Renderer)c).enabled ? "" : " (hidden)"));
			else if (root != null && c is Light)
				output.WriteLine("  light " + c.name + (((Light)c).enabled ? "" : " (off)"));
			else if (root != null && c is LensFlare)
				output.WriteLine("  flare " + c.name + ": " + (((LensFlare)c).flare != null ? ((LensFlare)c).flare.name : "none") + " " + Format(((LensFlare)c).brightness));
		}
		// The frame's GUI text is listed only in the whole-scene view.
		if (root == null)
			foreach (string text in Host.GUIShown)
				output.WriteLine("  gui " + text);
	}
}
