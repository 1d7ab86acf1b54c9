using System;
using UnityEngine;

/// <summary>
/// Plays the example level: presses Host, then holds the keys of each line of standard input.
/// "30 right z" holds right and z for 30 frames; a line without a number holds its keys for one
/// frame; an empty line is one idle frame.
/// </summary>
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
            int count = 1;
            if (keys.Length > 0 && int.TryParse(keys[0], out count))
            {
                keys = keys[1..];
            }
            else
            {
                count = 1;
            }
            Input.Hold(keys);
            for (int i = 0; i < count; i++)
            {
                Engine.Step();
                frames++;
            }
            GameObject player = GameObject.FindGameObjectWithTag("Player");
            string state = player == null ? "no player"
                : "player at " + player.transform.position + ", health " + player.GetComponent<Player_Health>().health;
            Console.WriteLine("frame " + frames + ": " + state + ", gameClear " + Goal.gameClear);
        }
    }
}
