// Plain stand-in of the Unity player: the console program. It loads the scene, then runs frames and
// carries out the commands read from stdin, one a line (look, type, click, call, key, wait, quit),
// until quit, the end of input or Application.Quit. No prompt; what the scripts print goes to stdout.
using System;
using System.Collections.Concurrent;
using System.Text;
using System.Threading;

namespace Player
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            Console.OutputEncoding = Encoding.UTF8;
            Runner runner = new Runner(PlayerSettings.Parse(args), Console.Out);
            runner.Load();

            // Lines are read on their own thread so that frames go on while the user types; null marks the end of input.
            BlockingCollection<string> lines = new BlockingCollection<string>();
            Thread reader = new Thread(() =>
            {
                string line;
                while ((line = Console.ReadLine()) != null)
                {
                    lines.Add(line);
                }
                lines.Add(null);
            });
            reader.IsBackground = true;
            reader.Start();

            while (true)
            {
                string line;
                if (lines.TryTake(out line))
                {
                    if (line == null || !runner.Execute(line))
                    {
                        break;
                    }
                }
                else
                {
                    runner.RunFrames(0f);
                    if (UnityEngine.Host.QuitRequested)
                    {
                        break;
                    }
                }
            }
            // The scene unloads as the player's does when it quits (OnDisable closes the game's connection).
            UnityEngine.Host.Reset();
            return 0;
        }
    }
}
