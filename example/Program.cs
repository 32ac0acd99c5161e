// Starts the scene and reads one touch or event a line from standard input, printing the state after each.
using System;

Scene scene = new Scene();
scene.Frame();
Console.WriteLine(scene.State());

string line;
while ((line = Console.ReadLine()) != null)
{
    Console.WriteLine("> " + line);
    scene.Run(line);
    Console.WriteLine(scene.State());
}
