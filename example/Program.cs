using System;
using UnityEngine;

/// <summary>Starts the game at the Menu scene and reads commands until end of input or Application.Quit.</summary>
public static class Program
{
    public static int Main()
    {
        Application.logMessageReceived += (message, stack, type) => Console.WriteLine(message);
        Host.Start();
        string line;
        while (!Engine.quitRequested && (line = Console.ReadLine()) != null)
        {
            Console.WriteLine("> " + line);
            try
            {
                Host.Execute(line, Console.WriteLine);
            }
            catch (Exception e)
            {
                Console.WriteLine("error: " + (e.InnerException ?? e).Message);
            }
        }
        return 0;
    }
}
