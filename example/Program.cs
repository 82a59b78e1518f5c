/*
 * Reads commands from standard input, one per line, and drives the game through Engine. Main
 * splits each line with Words, hands it to Command, then runs the number of frames Command
 * returns. Commands find objects by name through Active and Named, press buttons and hold controls
 * through Tap, feed keys, axes, contacts and push messages to the engine, and print objects with
 * Describe and List. A command with missing or malformed words throws one of the caught
 * exceptions, which prints the line after a question mark and runs no frame.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;

/// <summary>
/// The start: does the engine host's part. It builds the scenes, starts in Splash and runs frames
/// of 0.02 s, one command a line from standard input (see README), until quit or the end of input.
/// </summary>
public static class Program
{
	public static void Main()
	{
		Scenes.Register();
		Engine.LoadScene("Splash");
		string line;
		// Engine.quit is checked before each read, so an Application.Quit during a frame ends the
		// loop without reading another line; a null line means the input has ended.
		while (!Engine.quit && (line = Console.ReadLine()) != null)
		{
			List<string> words = Words(line);
			if (words.Count == 0)
				continue;
			if (words[0] == "quit")
				break;
			int frames;
			// A missing word throws ArgumentOutOfRangeException, which is an ArgumentException, so
			// "click" alone lands in this catch. A bad number, an unknown KeyCode, a word without
			// an equals sign in push or tap, and an unknown name in Named land here too.
			try
			{
				frames = Command(words);
			}
			catch (Exception e) when (e is FormatException || e is ArgumentException || e is IndexOutOfRangeException)
			{
				Console.WriteLine("? " + line + ": " + e.Message);
				continue;
			}
			// Each command that gets here runs at least one frame, so the scripts see its effect
			// before the next line is read; the loop stops early if a frame sets Engine.quit.
			for (int i = 0; i < frames && !Engine.quit; i++)
				Engine.Frame();
		}
	}

	/// <summary>Carries out one command; gives the frames to run after it.</summary>
	static int Command(List<string> words)
	{
		switch (words[0])
		{
			case "click":
				GameObject tapped = Active(words[1]);
				// A button that is missing, not interactable or disabled is reported rather than
				// tapped; the one frame still runs.
				Button button = tapped == null ? null : tapped.GetComponent<Button>();
				if (button == null || !button.interactable || !button.enabled)
					Console.WriteLine("no button to tap: " + words[1]);
				else
					Tap(button.onClick.Invoke, words[1]);
				break;
			case "press":
			case "release":
				GameObject control = Active(words[1]);
				// Hold controls have no click listener. Their pointer down and pointer up actions
				// sit in Scenes.holds at index 0 and 1, so press runs the first and release the
				// second.
				if (control == null || !Scenes.holds.ContainsKey(control))
					Console.WriteLine("no control to hold: " + words[1]);
				else
					Tap(Scenes.holds[control][words[0] == "press" ? 0 : 1], words[1]);
				break;
			// The key is down only for the frame this command runs, because Frame clears
			// Input.keys after LateUpdate.
			case "key":
				Engine.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), words[1]));
				break;
			case "axis":
				// The axis keeps its value in every later frame until another axis command with
				// the same name changes it.
				CrossPlatformInputManager.SetAxis(words[1], Number(words[2]));
				break;
			case "drag":
				// Named also reaches inactive objects, so a hidden object can be moved. The offset
				// is added in the parent's space, and z is left as it is.
				Transform dragged = Named(words[1]).transform;
				dragged.localPosition = dragged.localPosition + new Vector3(Number(words[2]), Number(words[3]), 0);
				break;
			case "wait":
				// Seconds become frames of Engine.Step: "wait 1" gives round(1 / 0.02) = 50
				// frames, and "wait 0.001" rounds to 0 and is raised to 1. Frames are counted, not
				// game time, so at time scale 0 the frames run while Time.time stands still.
				return Math.Max(1, (int)Math.Round(Number(words[1]) / Engine.Step));
			case "hit":
				// A name that finds no active object gives null, which Collide treats as
				// untouchable, so it prints the same "no contact" line instead of throwing.
				if (!Engine.Collide(Active(words[1]), Active(words[2]), Number(words[3])))
					Console.WriteLine("no contact: " + words[1] + ", " + words[2]);
				break;
			case "enter":
			case "exit":
				if (!Engine.Trigger(Active(words[1]), Active(words[2]), words[0] == "enter" ? "OnTriggerEnter" : "OnTriggerExit"))
					Console.WriteLine("no contact: " + words[1] + ", " + words[2]);
				break;
			case "push":
				// Fields turns the words after the command into the message's key and value pairs.
				NativeGCMAgent.ReceiveNotification(Fields(words));
				break;
			case "tap":
				NativeNotificationAgent.ClickNotification(Fields(words));
				break;
			case "show":
				// With no name, this lists the tree under each root object in the order the
				// objects were made.
				if (words.Count > 1)
					Console.WriteLine(Describe(Named(words[1])));
				else
					foreach (GameObject gameObject in Engine.Loaded)
						if (gameObject.transform.parent == null)
							List(gameObject.transform, "");
				break;
			case "prefs":
				if (File.Exists(PlayerPrefs.path))
					Console.Write(File.ReadAllText(PlayerPrefs.path));
				break;
			default:
				// An unknown command still falls through to the single frame below.
				Console.WriteLine("? " + words[0] + ": not a command");
				break;
		}
		return 1;
	}

	/// <summary>
	/// Runs a button or hold action once. An exception from it is printed under the control's name,
	/// unwrapped to its inner exception when there is one, so the command loop goes on.
	/// </summary>
	static void Tap(UnityAction action, string name)
	{
		try
		{
			action();
		}
		catch (Exception e)
		{
			Engine.Report(name, e.InnerException ?? e);
		}
	}

	/// <summary>
	/// GameObject.Find returns only active objects, so click, press, hit, enter and exit cannot
	/// reach hidden ones.
	/// </summary>
	static GameObject Active(string name)
	{
		return GameObject.Find(name);
	}

	/// <summary>The active object of that name, else a hidden one under an active parent, else any.</summary>
	static GameObject Named(string name)
	{
		// Loaded is in the order the objects were made, and OrderByDescending is stable, so among
		// equal ranks the first object made wins. A hidden object whose parent is active in the
		// hierarchy comes before one under a hidden parent or at the root.
		GameObject found = Active(name) ?? Engine.Loaded.Where(gameObject => gameObject.name == name)
			.OrderByDescending(gameObject => gameObject.transform.parent != null && gameObject.transform.parent.gameObject.activeInHierarchy).FirstOrDefault();
		if (found == null)
			throw new ArgumentException("no object " + name);
		return found;
	}

	/// <summary>
	/// Builds one line for show: activity, world position, Euler rotation and local scale, then
	/// only the parts the object has. A RectTransform's size is left out while both sides are 0.
	/// </summary>
	static string Describe(GameObject gameObject)
	{
		Transform transform = gameObject.transform;
		StringBuilder line = new StringBuilder(gameObject.name + ": " + (gameObject.activeInHierarchy ? "active" : "inactive"));
		line.Append(", position " + transform.position + ", rotation " + transform.eulerAngles + ", scale " + transform.localScale);
		if (transform.parent != null)
			line.Append(", parent " + transform.parent.name);
		RectTransform rect = transform as RectTransform;
		if (rect != null && (rect.sizeDelta.x != 0 || rect.sizeDelta.y != 0))
			line.Append(", size " + rect.sizeDelta);
		Text text = gameObject.GetComponent<Text>();
		if (text != null)
			line.Append(", text \"" + text.text + "\"" + (text.enabled ? "" : " (hidden)"));
		Image image = gameObject.GetComponent<Image>();
		if (image != null && image.overrideSprite != null)
			line.Append(", sprite " + image.overrideSprite.name);
		if (image != null && !image.enabled)
			line.Append(", image (hidden)");
		Button button = gameObject.GetComponent<Button>();
		if (button != null)
			line.Append(", interactable " + button.interactable.ToString().ToLowerInvariant());
		Rigidbody body = gameObject.GetComponent<Rigidbody>();
		if (body != null)
			line.Append(", kinematic " + body.isKinematic.ToString().ToLowerInvariant());
		Animator animator = gameObject.GetComponent<Animator>();
		if (animator != null)
			line.Append(", animator {" + animator + "}");
		Animation animation = gameObject.GetComponent<Animation>();
		if (animation != null)
			line.Append(", animation \"" + animation + "\"");
		return line.ToString();
	}

	/// <summary>
	/// Prints one name per line, adding two spaces of indent per level. An object that is itself
	/// inactive is skipped together with all its children.
	/// </summary>
	static void List(Transform transform, string indent)
	{
		if (!transform.gameObject.activeSelf)
			return;
		Console.WriteLine(indent + transform.name);
		foreach (Transform child in transform)
			List(child, indent + "  ");
	}

	static float Number(string word)
	{
		// The invariant culture makes a dot the decimal sign whatever the machine's locale.
		return float.Parse(word, CultureInfo.InvariantCulture);
	}

	static Dictionary<string, string> Fields(List<string> words)
	{
		Dictionary<string, string> fields = new Dictionary<string, string>();
		foreach (string word in words.Skip(1))
		{
			// The key ends at the first equals sign, so the value may contain more: url=a=b gives
			// key url and value a=b. A word with no equals sign makes Substring throw, and a
			// repeated key keeps its last value.
			int at = word.IndexOf('=');
			fields[word.Substring(0, at)] = word.Substring(at + 1);
		}
		return fields;
	}

	/// <summary>Splits a line at spaces; words in double quotes keep theirs.</summary>
	static List<string> Words(string line)
	{
		List<string> words = new List<string>();
		StringBuilder word = null;
		bool quoted = false;
		foreach (char c in line)
		{
			// A quote starts a word even if nothing follows it, so "" yields an empty word. The
			// quotes themselves are dropped, and spaces between them stay in the word.
			if (c == '"')
			{
				quoted = !quoted;
				word = word ?? new StringBuilder();
			}
			else if (c == ' ' && !quoted)
			{
				// Runs of spaces add no empty words, since word stays null until a character or a
				// quote begins one.
				if (word != null)
					words.Add(word.ToString());
				word = null;
			}
			else
				(word = word ?? new StringBuilder()).Append(c);
		}
		// An unclosed quote runs to the end of the line.
		if (word != null)
			words.Add(word.ToString());
		return words;
	}
}
