using System;
using UnityEngine;

// Plays the example level: presses Host, then holds the keys of each line of standard input for the
// frames its number gives ("30 right z"), or for one frame where it has none.
public static class Program
{
	public static void Main()
	{
		Level level = Level.Build();
		Engine.Step();
		level.Menu.StartHost();
		int frames = 1;
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			string[] keys = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			int count = 0;
			if (keys.Length > 0 && int.TryParse(keys[0], out count))
			{
				keys = keys[1..];
			}
			Input.Hold(keys);
			for (int i = 0; i < Math.Max(count, 1); i++, frames++)
			{
				Engine.Step();
			}
			GameObject player = GameObject.FindGameObjectWithTag("Player");
			string state = player == null ? "no player" : "player at " + player.transform.position + ", health " + player.GetComponent<Player_Health>().health;
			Console.WriteLine("frame " + frames + ": " + state + ", gameClear " + Goal.gameClear);
		}
	}
}
