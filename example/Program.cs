using System;
using UnityEngine;

/// <summary>
/// Starts the game: one input line a frame, then the screen that the frame drew. Lines: empty,
/// frames N, click X Y, key escape|left, touch began|moved|ended|canceled X Y [DX DY], hit, pass,
/// background, foreground.
/// </summary>
public static class Program
{
	public static void Main() {
		GameObject spider = Scene.Build();
		string line;
		while (!PlayerLoop.quit && (line = Console.ReadLine()) != null) {
			string[] words = line.Trim().ToLowerInvariant().Split(' ', StringSplitOptions.RemoveEmptyEntries);
			string command = words.Length == 0 ? "" : words[0];
			Func<int, float> number = index => words.Length > index ? float.Parse(words[index]) : 0;
			switch (command) {
			case "frames":
				for (int i = 0; i < Math.Max(1, number(1)); i++) {
					PlayerLoop.Frame();
				}
				break;
			case "click":
				PlayerLoop.Click(number(1), number(2));
				break;
			case "key":
				PlayerLoop.Press(words.Length > 1 && words[1] == "left" ? KeyCode.LeftArrow : KeyCode.Escape);
				break;
			case "touch":
				PlayerLoop.Touch(Enum.Parse<TouchPhase>(words[1], true), number(2), number(3), number(4), number(5));
				break;
			case "hit":
				spider.SendMessage("OnCollisionEnter", new Collision());
				PlayerLoop.Frame();
				break;
			case "pass":
				spider.SendMessage("OnTriggerEnter", null);
				PlayerLoop.Frame();
				break;
			case "background":
			case "foreground":
				PlayerLoop.Pause(command == "background");
				PlayerLoop.Frame();
				break;
			default:
				PlayerLoop.Frame();
				break;
			}
			Console.WriteLine("--- screen after \"" + line + "\" (time " + Time.time.ToString("0.00") + "s) ---");
			foreach (GUI.Control control in GUI.record) {
				Console.WriteLine(control);
			}
		}
	}
}
