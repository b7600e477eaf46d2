// Stand-in for starting the Unity player: `Player [--data DIR]`, then one command a line on standard input.
using System;

public static class Program
{
    public static void Main(string[] args)
    {
        string dataPath = args.Length > 1 && args[0] == "--data" ? args[1] : null;
        PlayerHost.Start(dataPath);

        string line;
        while ((line = Console.ReadLine()) != null)
        {
            if (Console.IsInputRedirected)
            {
                Console.WriteLine("> " + line);
            }
            string result = PlayerHost.Run(line);
            if (result.Length > 0)
            {
                Console.WriteLine(result);
            }
        }
    }
}
