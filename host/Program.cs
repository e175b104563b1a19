using System;

namespace SpaceCraft.Host
{
    /// <summary>
    /// The start: does the engine's part (scenes, frames, input) and reads one typed input a line.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] _args)
        {
            GameHost host = new GameHost(Console.Out);
            host.Start();
            string line;
            while (!host.HasQuit() && (line = Console.ReadLine()) != null)
            {
                host.Execute(line);
            }
            host.Quit();
            Console.Out.Flush();
            return 0;
        }
    }
}
