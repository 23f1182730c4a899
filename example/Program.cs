using System;
using UnityEngine;

/// <summary>
/// The start: loads the game's scene and plays it with the commands typed on standard input.
/// PlayerPrefs are kept in the file PLAYERPREFS_FILE names, playerprefs.txt by default.
/// </summary>
public static class Program
{
    public static void Main()
    {
        PlayerPrefs.UseFile(Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "playerprefs.txt");
        Host.Begin();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Host.Run(line);
        }
    }
}
