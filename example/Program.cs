// Starts the game in the host and reads one command a line from standard input; see the README.
using System;
using UnityEngine;

Host host = new Host();
Console.Write(host.Show());
string line;
while (!Application.hasQuit && (line = Console.ReadLine()) != null)
{
    if (Console.IsInputRedirected) Console.WriteLine("> " + line);
    Console.Write(host.Run(line));
}
