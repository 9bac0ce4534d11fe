// The host's part (stand-in for the Unity player: it loads the first scene, steps frames, delivers clicks), not the
// game. Start it with `VELVOTO` for the second menu. Type `click NAME` (an active button), `look NAME` (turn the head to
// an object), `scan KEY` (point the AR camera at a product), `wait SECONDS`, `quit`; after each, the game runs on and
// the screen shown, its buttons, the gaze targets and the texts shown are printed.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

namespace Player
{
    static class Program
    {
        const string Help = "[Player] type: click NAME | look NAME | scan KEY | wait SECONDS | quit";

        static int Main(string[] args)
        {
            Engine.Reset();
            Engine.PersistentDataPath = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "velvoto")).FullName;
            Engine.ResourcesPath = Boot.ResourcesFolder;
            Boot.Register(secondMenu: args.Contains("VELVOTO"));
            Engine.LoadScene(Boot.FirstSceneName);
            RunOn(Boot.IntroTime + 2f);
            Console.WriteLine(Help);
            string line;
            while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
            {
                var words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
                float seconds = 1f;
                if (words.Length == 0) continue;
                if (words[0] == "click" && words.Length == 2)
                {
                    if (!Boot.Click(words[1])) Console.WriteLine("[Player] no active button " + words[1]);
                }
                else if (words[0] == "look" && words.Length == 2)
                {
                    if (!Boot.Look(words[1])) Console.WriteLine("[Player] nothing active named " + words[1]);
                }
                else if (words[0] == "scan" && words.Length == 2)
                {
                    if (!Boot.Scan(words[1])) Console.WriteLine("[Player] no AR camera is up");
                }
                else if (!(words[0] == "wait" && words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds)))
                {
                    Console.WriteLine(Help);
                    continue;
                }
                RunOn(seconds);
            }
            Engine.Quit();
            return 0;
        }

        static void RunOn(float seconds)
        {
            Boot.Run(seconds);
            Console.WriteLine("[Player] screen: " + Boot.Screen + "; buttons: " + string.Join(", ", Boot.Buttons()) + "; targets: " + string.Join(", ", Boot.Targets())
                + "; texts: " + string.Join(", ", Boot.Texts()));
        }
    }
}
