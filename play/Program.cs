using System;
using System.IO;

/// <summary>
/// Starts the game in "Title" on Android and plays the commands read from standard input (or a
/// file given as the argument), one a line, until the input ends or the game quits.
/// </summary>
public static class Program
{
    public static int Main(string[] args)
    {
        TextReader input = args.Length > 0 ? File.OpenText(args[0]) : Console.In;
        Host.Start();
        string line;
        while (!UnityEngine.Engine.Quitting && (line = input.ReadLine()) != null)
        {
            try
            {
                Host.Execute(line);
            }
            catch (Exception e)
            {
                Console.WriteLine("error: " + (e.InnerException ?? e).Message);
            }
        }
        return 0;
    }
}
