using System;
using UnityEngine;

// The start of the game: the host's part. It builds the scene, runs the engine's frames and reads
// a player's commands from standard input (see README). Options: --data DIR (where the save is
// kept) and --offline (no internet).
for (int i = 0; i < args.Length; i++)
{
    if (args[i] == "--data")
        Application.persistentDataPath = args[++i];
    else if (args[i] == "--offline")
        Application.internetReachability = NetworkReachability.NotReachable;
}

Scene.Build();
Engine.Frame();

string line;
while (!Engine.HasQuit && (line = Console.ReadLine()) != null)
    Player.Do(line);

if (!Engine.HasQuit)
    Application.Quit();
