using System;
using Example;

// Builds the scene, then plays one command a line from standard input, in real time.
Host.BuildScene();
Host host = new Host { RealTime = true };
string line;
while ((line = Console.ReadLine()) != null)
{
    if (line.Trim().Length > 0 && !host.Run(line))
    {
        Console.WriteLine($"Unknown command: {line}. Commands: {Host.Commands}");
    }
}
