// The example host: `dotnet run --project example -- INPUT [--seed N]` plays INPUT against the game,
// starting at the title scene. The save lives in save/ in the working directory.
using System;
using System.IO;

int seed = 1;
string input = null;
for (int i = 0; i < args.Length; i++)
{
    if (args[i] == "--seed") seed = int.Parse(args[++i]);
    else input = args[i];
}
if (input == null)
{
    Console.WriteLine("usage: dotnet run --project example -- INPUT [--seed N]");
    return 1;
}
Host.Start(Path.GetFullPath("save"), seed);
Host.Play(File.ReadLines(input));
return 0;
