using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// The host: loads scene 0, then reads one command a line and plays it.
///   wait S | click X Y | drag X1 Y1 X2 Y2 | press LABEL | screen | quit
/// Debug.Log lines and the screen go to standard output.
/// </summary>
public static class Program
{
	public static void Main()
	{
		Scenes.Register();
		Player.Load(0);
		string line;
		while (!Player.quitting && (line = Console.ReadLine()) != null)
		{
			string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0) continue;
			Console.WriteLine("> " + line.Trim());
			try
			{
				if (!Play(words[0], words, line.Trim())) Console.WriteLine("commands: wait S, click X Y, drag X1 Y1 X2 Y2, press LABEL, screen, quit");
			}
			catch (FormatException)
			{
				Console.WriteLine("numbers expected: " + line.Trim());
			}
		}
	}

	static float N(string[] words, int i)
	{
		return float.Parse(words[i], CultureInfo.InvariantCulture);
	}

	static bool Play(string command, string[] words, string line)
	{
		if (command == "wait" && words.Length == 2) Player.Run(N(words, 1));
		else if (command == "click" && words.Length == 3) Player.Click(N(words, 1), N(words, 2));
		else if (command == "drag" && words.Length == 5) Player.Drag(N(words, 1), N(words, 2), N(words, 3), N(words, 4));
		else if (command == "press" && words.Length > 1)
		{
			string label = line.Substring(line.IndexOf(' ') + 1).Trim();
			if (!Player.Press(label)) Console.WriteLine("no button '" + label + "' on the screen");
		}
		else if (command == "screen") Console.Write(Player.Screen());
		else if (command == "quit") Player.quitting = true;
		else return false;
		return true;
	}
}
