using System;
using System.IO;

// Prints each record of the manifest file named by the first argument, one a line.
var m = Manifest.Parse(File.ReadAllText(args[0]));
Console.WriteLine("version " + m.Version);
Console.WriteLine("launch " + m.Launch);
foreach (var f in m.Files) Console.WriteLine("file " + f.Sha256 + " " + f.Size + " " + f.Path);
foreach (var p in m.Moves) Console.WriteLine("move " + p[0] + " " + p[1]);
