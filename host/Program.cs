using System;
using UnityEngine;

// Starts the game on the title screen, then plays one typed line at a time until the input ends
// or the game quits.
Console.Write(Play.Start());
string line;
while (!Application.quitRequested && (line = Console.ReadLine()) != null)
    Console.Write(Play.Command(line));
