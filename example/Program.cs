// Starts the example: builds the level's scene, then reads each typed line as a click and prints the screen.
using UnityEngine;

var level = new Level(args.Length > 0 ? int.Parse(args[0]) : 1, args.Length > 1 ? int.Parse(args[1]) : 1);
bool bQuit = false;
Application.quitting += () => bQuit = true;
System.Console.Write(level.Screen());
string line;
while (!bQuit && (line = System.Console.ReadLine()) != null)
{
    System.Console.Write(level.Do(line) + level.Screen());
}
