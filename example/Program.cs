using System;
using UnityEngine;

// The start: builds the scenes and plays them from the lines typed on standard input. The log is
// printed as it happens, a line repeated on consecutive entries once with its count.
string last = null;
int repeats = 0;
void Flush()
{
    if (repeats > 1) Console.WriteLine($"{last} (x{repeats})");
    else if (repeats == 1) Console.WriteLine(last);
    repeats = 0;
}
Engine.output = entry =>
{
    if (entry != last || repeats == 0) { Flush(); last = entry; }
    repeats++;
};
Host.Start();
Flush();
Console.Write(Host.Status());
string line;
while (!Engine.quit && (line = Console.ReadLine()) != null)
{
    if (line.Trim().Length == 0) continue;
    if (!Host.Play(line))
        Console.WriteLine("? `[left|right] [jump] [dash] [attack] [N]`, `wait N` or `click OBJECT METHOD`");
    Flush();
    Console.Write(Host.Status());
}
