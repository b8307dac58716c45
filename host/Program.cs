/*
 * Reads an optional prefs file path and random seed from paired flags, builds the host on the
 * console, and starts it. It then hands each line of standard input to the host until the host
 * finishes or input ends.
 */
using System;

/// <summary>
/// The start: `dotnet run --project host -- [--prefs FILE] [--seed N]`, then commands on standard
/// input, one a line.
/// </summary>
public static class Program
{
    public static int Main(string[] args)
    {
        string prefs = "playerprefs.txt";
        int seed = Environment.TickCount;
        // Flags are read in pairs, so a last flag with no value after it is ignored.
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            if (args[i] == "--prefs")
            {
                prefs = args[i + 1];
            }
            else if (args[i] == "--seed")
            {
                seed = int.Parse(args[i + 1]);
            }
            else
            {
                Console.Error.WriteLine("usage: Host [--prefs FILE] [--seed N]");
                return 2;
            }
        }

        GameHost host = new GameHost(Console.Out, prefs, seed);
        host.Start();
        Console.WriteLine("Type commands, one a line ('help' lists them).");

        string line;
        while (!host.Finished && (line = Console.ReadLine()) != null)
        {
            host.Run(line);
        }

        // At end of input this pauses and saves the prefs; after a "quit" command it returns at
        // once.
        host.Quit();
        return 0;
    }
}
