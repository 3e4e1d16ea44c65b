// The host's part, as the Unity player does it: builds the scenes, loads Menu, then runs the
// player's commands from standard input, one a line.
using System;

Scenes.Start();
Player.Run(Console.In, Console.Out);
