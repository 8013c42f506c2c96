// The start: `dotnet run --project host [-- --prefs FILE]` loads Home and runs the commands read from
// standard input, one a line, until its end.
using System;

namespace PlayerHost
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            string prefs = "game.prefs";
            for (int i = 0; i + 1 < args.Length; i++)
            {
                if (args[i] == "--prefs") prefs = args[i + 1];
            }
            Player player = new Player(prefs);
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                player.Run(line);
            }
            Console.WriteLine("end of input");
        }
    }
}
