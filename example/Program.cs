// Starts the game and reads one command a line, as README says, until quit or the input ends.
using System;

Scene scene = new Scene();
Console.WriteLine(scene.Screen());
for (string line = Console.ReadLine(); line != null && line.Trim() != "quit"; line = Console.ReadLine())
    Console.WriteLine(scene.Do(line));
