// The start program does the engine's part: it loads Splash, then reads one typed command a line and
// prints the screen after each, until the input ends or the game quits.
using System;

Scenes.Register();
Console.WriteLine("commands: wait S | key NAMES [S] | mouse DX DY [S] | click CAPTION");
string line;
while (!UnityEngine.Engine.quitting && (line = Console.ReadLine()) != null)
	Console.Write(Commands.Run(line));
if (UnityEngine.Engine.quitting)
	Console.WriteLine("the game quit");
