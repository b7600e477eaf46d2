// Stand-in for starting the Unity player: `Player [--data DIR] [--screen WxH]`, then one command a line on standard input.
using System;

/// <summary>
/// Parses --data and --screen (default 1080x1920), starts PlayerHost, then runs each input line
/// through it, printing results.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        string dataPath = null;
        int width = 1080;
        int height = 1920;
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            if (args[i] == "--data")
            {
                dataPath = args[i + 1];
            }
            else if (args[i] == "--screen")
            {
                string[] size = args[i + 1].Split('x');
                width = int.Parse(size[0]);
                height = int.Parse(size[1]);
            }
        }
        PlayerHost.Start(dataPath, width, height);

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
