// The start: does the engine's part. It builds the scene (Scene.Build), then reads the commands of
// shared/engine.md from standard input, one a line, until the input ends or Application.Quit.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Program {
	public static void Main() {
		Engine.Start(Scene.Build);
		string line;
		while(!Engine.quit && (line = Console.ReadLine()) != null) {
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if(words.Length == 0 || words[0].StartsWith("#")) {
				continue;
			}
			try {
				Run(words);
			}
			catch(Exception e) {
				Console.WriteLine("error: " + e.Message);
			}
		}
	}

	static void Run(string[] words) {
		switch(words[0]) {
			case "frames":
				Engine.Frames(int.Parse(words[1]));
				Console.Write(Engine.ScreenText());
				break;
			case "keys":
				Engine.Keys(words.Skip(1).ToArray());
				break;
			case "click":
				Engine.Click(float.Parse(words[1], CultureInfo.InvariantCulture), float.Parse(words[2], CultureInfo.InvariantCulture));
				break;
			case "touch":
				Engine.Touch(words[1], words[2]);
				break;
			case "part":
				Engine.Part(words[1], words[2]);
				break;
			case "set":
				Engine.Set(words[1], string.Join(" ", words.Skip(2)));
				break;
			case "show":
				Console.Write(Engine.Show(words[1]));
				break;
			default:
				Console.WriteLine("unknown command: " + words[0]);
				break;
		}
	}
}
