// The host's part: opens a level and runs it on typed commands, one a line (see README.md).
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Program
{
	public static void Main(string[] args)
	{
		// The optional first argument is the level index, parsed with the current culture; without
		// one, level 0 opens.
		Open(args.Length > 0 ? int.Parse(args[0]) : 0);
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null && Do(line))
		{
		}
	}

	public static void Open(int level)
	{
		// Register runs first so that Engine.levels holds the builders when Engine.Open loads one.
		Levels.Register();
		Engine.Open(level);
	}

	// Runs one command; false once the game quits or the command is quit.
	public static bool Do(string line)
	{
		string[] words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		string command = words.Length > 0 ? words[0] : "";
		GameObject first = null, second = null;
		// For click, enter, exit and send, the named object must be active. Enter and exit also
		// need the third name found, while for send the third word is a message name: "send Boat_1
		// Hit 3" looks up only Boat_1.
		bool found = words.Length < 2 || !new[] { "click", "enter", "exit", "send" }.Contains(command)
			|| ((first = Found(words[1])) != null && (words.Length < 3 || command == "send" || (second = Found(words[2])) != null));
		// Found has already printed which name is missing, so the command is skipped.
		if (!found)
			return !Engine.quit;
		if (command == "frames")
			for (int i = int.Parse(words[1]); i > 0 && !Engine.quit; i--)
				Engine.Frame();
		else if (command == "key")
			Engine.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), words[1]));
		else if (command == "axis")
			Engine.axes[words[1]] = Number(words[2]);
		else if (command == "touch")
			Engine.touch = words.Length > 2 ? new Vector2(Number(words[1]), Number(words[2])) : (Vector2?)null;
		else if (command == "click")
			Engine.Frame(() => first.SendMessage("OnClick"));
		else if (command == "enter" || command == "exit")
		{
			if (!Engine.Contact(first, second, command == "enter"))
				Console.WriteLine("no contact: " + words[1] + " or " + words[2] + " has no enabled collider");
		}
		else if (command == "send")
			Engine.Frame(() => first.SendMessage(words[2], words.Length > 3 ? (object)int.Parse(words[3]) : null));
		else if (command == "show")
			Show(words.Skip(1));
		else if (command == "quit")
			Engine.quit = true;
		else if (command != "")
			Console.WriteLine("unknown command: " + command);
		return !Engine.quit;
	}

	static float Number(string word)
	{
		// Invariant culture, so "0.5" parses as a half whatever the machine's locale.
		return float.Parse(word, CultureInfo.InvariantCulture);
	}

	static GameObject Found(string path)
	{
		GameObject g = GameObject.Find(path);
		if (g == null)
			Console.WriteLine("no active object: " + path);
		return g;
	}

	static void Show(System.Collections.Generic.IEnumerable<string> names)
	{
		foreach (UIWidget widget in Engine.Active<UIWidget>())
			Console.WriteLine(widget is UILabel ? Path(widget.transform) + ": " + ((UILabel)widget).text
				: Path(widget.transform) + ": " + widget.color + " scale " + widget.transform.localScale);
		foreach (string label in Engine.guiLabels)
			Console.WriteLine("gui: " + label);
		foreach (string name in names)
		{
			// Unlike Found, this lookup includes inactive objects, so hidden ones are reported as
			// inactive rather than none.
			GameObject g = Engine.Find(name, true);
			Console.WriteLine(g == null ? name + ": none" : name + ": " + g.transform.position + " yaw " + g.transform.eulerAngles.y.ToString("F1")
				+ (g.active ? " active" : " inactive"));
		}
	}

	static string Path(Transform t)
	{
		// Built from the root down, for example "NGUI/Camera/Anchor/Panel/Outro/Total".
		return t.parent == null ? t.name : Path(t.parent) + "/" + t.name;
	}
}
