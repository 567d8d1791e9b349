// Starts the level scene as Unity would and reads commands, one a line, from standard input;
// after each one it prints a status line.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public static class Program
{
	const string Usage = "commands: wait SECONDS | click NAME | key escape | touch ID X Y began|moved|stationary|ended | quit";
	static readonly Dictionary<int, Vector2> fingers = new Dictionary<int, Vector2>();

	public static void Main(string[] args)
	{
		LevelScene.Start(int.Parse(args[0]), int.Parse(args[1]));
		Console.WriteLine(Usage);
		Console.WriteLine(LevelScene.Status());
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null && line.Trim() != "quit")
		{
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			try
			{
				if (words[0] == "wait")
					LevelScene.Wait(float.Parse(words[1], CultureInfo.InvariantCulture));
				else if (words[0] == "click")
					LevelScene.Click(words[1]);
				else if (words[0] == "key" && words[1] == "escape")
				{
					Input.keysDown.Add(KeyCode.Escape);
					Engine.Frame();
				}
				else if (words[0] == "touch")
					Touch(int.Parse(words[1]), float.Parse(words[2], CultureInfo.InvariantCulture), float.Parse(words[3], CultureInfo.InvariantCulture), Enum.Parse<TouchPhase>(words[4], true));
				else
					Console.WriteLine(Usage);
			}
			catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException)
			{
				Console.WriteLine(Usage);
			}
			Console.WriteLine(LevelScene.Status());
		}
	}

	// The touch is delivered in the next frame that runs; its delta is measured from the finger's
	// last position.
	static void Touch(int id, float x, float y, TouchPhase phase)
	{
		Vector2 last = fingers.TryGetValue(id, out Vector2 before) ? before : new Vector2(x, y);
		fingers[id] = new Vector2(x, y);
		List<Touch> touches = new List<Touch>(Input.touches);
		touches.Add(new Touch { fingerId = id, position = new Vector2(x, y), deltaPosition = new Vector2(x - last.x, y - last.y), phase = phase });
		Input.touches = touches.ToArray();
	}
}
