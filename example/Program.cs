// The host's start: names the file that keeps PlayerPrefs, builds the prefabs, creates the
// LevityInitialiser that starts the game, then runs the typed commands, one a line, in 1/60 s frames.
using System;
using System.Globalization;
using UnityEngine;

namespace Example
{
    public static class Program
    {
        public static void Main()
        {
            Host.playerPrefsPath = System.IO.Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");
            Prefabs.RegisterAll();
            new GameObject("Levity").AddComponent<LevityInitialiser>();
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                if (words.Length == 0) continue;
                if (words[0] == "quit") break;
                try
                {
                    Run(words);
                }
                catch (Exception exception) when (exception is FormatException || exception is IndexOutOfRangeException)
                {
                    Console.WriteLine("usage: frames N | key A|D N | swipe DX DY N | pinch D N | click NAME | state | quit");
                }
            }
        }

        private static float Number(string word) => float.Parse(word, CultureInfo.InvariantCulture);

        private static void Run(string[] words)
        {
            switch (words[0])
            {
                case "frames": Player.Frames(int.Parse(words[1])); break;
                case "key": Player.Key(words[1] == "A" ? KeyCode.A : words[1] == "D" ? KeyCode.D : throw new FormatException(), int.Parse(words[2])); break;
                case "swipe": Player.Swipe(Number(words[1]), Number(words[2]), int.Parse(words[3])); break;
                case "pinch": Player.Pinch(Number(words[1]), int.Parse(words[2])); break;
                case "click": Console.WriteLine(Player.Click(words[1])); break;
                case "state": Console.WriteLine(Player.State()); break;
                default: throw new FormatException();
            }
        }
    }
}
