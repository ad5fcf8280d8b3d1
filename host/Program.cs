using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// Starts the player. Arguments: the first scene ("intro" unless named) and --ios for the iOS build
/// flag. Commands are read one per line until the end of input or until the application quits.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        Host host = new Host(args.Contains("--ios"));
        host.Start(args.FirstOrDefault(a => !a.StartsWith("--")) ?? "intro");
        if (!Console.IsInputRedirected) Console.WriteLine(Host.Help);
        string line;
        while (!Application.quitRequested && (line = Console.ReadLine()) != null)
        {
            if (Console.IsInputRedirected) Console.WriteLine("> " + line);
            Console.Write(host.Run(line));
        }
    }
}
