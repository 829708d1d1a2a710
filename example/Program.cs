using System;
using UnityEngine;

/// <summary>
/// The start: builds the game scene (or the sandbox scene of the older scripts) and plays the typed commands.
/// dotnet run --project example [sandbox] [seed]
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        bool sandbox = Array.IndexOf(args, "sandbox") >= 0;
        int seed = 1;
        foreach (string arg in args)
        {
            if (int.TryParse(arg, out int number))
            {
                seed = number;
            }
        }

        if (sandbox)
        {
            SandboxScene.Build(seed);
        }
        else
        {
            GameScene.Build(seed);
        }
        Commands.Run(Console.In, Console.Out);
    }
}
