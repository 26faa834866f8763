// The start: plays the engine's part for the game's scripts. It loads the scene named by its
// argument (Logo when none) and reads the user's commands, one a line, from standard input.
using System;
using Host;
using UnityEngine;

Scenes.Register();
Engine.LoadScene(args.Length > 0 ? args[0] : "Logo");
string line;
while ((line = Console.ReadLine()) != null && Commands.Run(line)) { }
