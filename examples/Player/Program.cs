// The game's start, as Unity's player runs it: register the scenes and prefabs that the code loads by name,
// load the first scene ("Init") and run frames. Options: --frames N (how many frames to run).
using System;
using UnityEngine;

namespace Player
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            int frames = 600;
            for (int i = 0; i < args.Length - 1; i++)
            {
                if (args[i] == "--frames")
                {
                    frames = int.Parse(args[i + 1]);
                }
            }
            Scenes.Register();
            EngineHost.LoadScene("Init", false);
            EngineHost.RunFrames(frames);
            Console.WriteLine("Player ended after " + Time.frameCount + " frames.");
            return 0;
        }
    }
}
