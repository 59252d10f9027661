// The start: play [--prefs FILE] [--seed N] [--debug] [COMMANDFILE]; commands come one per line.
// --debug starts a development build: the game with Property.release off, as the editor ran it.
using System;
using System.IO;

namespace Play
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            string prefs = "play.prefs", file = null;
            int seed = 0;
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "--prefs" && i + 1 < args.Length) prefs = args[++i];
                else if (args[i] == "--seed" && i + 1 < args.Length) seed = int.Parse(args[++i]);
                else if (args[i] == "--debug")
                {
                    // Property's static constructor has run, as a release's, before release can be
                    // turned off: the editor's save version and language, which its init() replaced,
                    // are put back.
                    Property.release = false;
                    Property.SAVE_VERSION = "31";
                    Property.language = UnityEngine.SystemLanguage.Japanese;
                }
                else file = args[i];
            }
            var game = new Game(prefs, seed, Console.WriteLine);
            TextReader input = file != null ? File.OpenText(file) : Console.In;
            string line;
            while ((line = input.ReadLine()) != null)
                if (!game.Run(line)) break;
            return 0;
        }
    }
}
