/*
 * Parses manifest text line by line by prefix, appending validated file and move records in order,
 * while version and launch lines overwrite their field so the last one wins. Any invalid record
 * throws InvalidDataException instead of returning a partial manifest.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

class FileEntry {
    public string Sha256;
    public long Size;
    public string Path;
}

// Minimal manifest format (one line per record, other lines are ignored):
//   version=<version>
//   launch=z.exe
//   file=<sha256> <size> <relative-path>
//   move=<old-path> <new-path>
class Manifest {
    public string Version = "";
    public string Launch = "z.exe";
    public List<FileEntry> Files = new List<FileEntry>();
    public List<string[]> Moves = new List<string[]>();

    public static Manifest Parse(string text) {
        var m = new Manifest();
        foreach (var raw in text.Split('\n')) {
            var line = raw.TrimEnd('\r');
            if (line.StartsWith("version=")) m.Version = line.Substring(8);
            else if (line.StartsWith("launch=")) m.Launch = line.Substring(7);
            else if (line.StartsWith("file=")) {
                // Splitting into at most three parts lets the path keep spaces: "file=<hash> 10 My
                // Docs/a.txt" gives path "My Docs\a.txt".
                var p = line.Substring(5).Split(new[] { ' ' }, 3);
                if (p.Length != 3 || p[0].Length != 64) throw new InvalidDataException("Bad manifest line: " + line);
                var rel = p[2].Replace('/', '\\');
                // Reject paths that could escape the install folder.
                if (rel.Contains("..") || Path.IsPathRooted(rel)) throw new InvalidDataException("Bad manifest path: " + line);
                // A non-numeric size makes long.Parse throw FormatException.
                m.Files.Add(new FileEntry { Sha256 = p[0].ToLowerInvariant(), Size = long.Parse(p[1]), Path = rel });
            }
            else if (line.StartsWith("move=")) {
                // Every space splits here, so a path containing a space gives more than two parts
                // and is rejected.
                var p = line.Substring(5).Replace('/', '\\').Split(' ');
                if (p.Length != 2 || p.Any(x => x.Length == 0 || x.Contains("..") || Path.IsPathRooted(x)))
                    throw new InvalidDataException("Bad manifest line: " + line);
                m.Moves.Add(p);
            }
        }
        // Checked after the loop, so this covers the final launch value, including the default.
        if (m.Launch.Contains("..") || m.Launch.Contains("\\") || m.Launch.Contains("/"))
            throw new InvalidDataException("Bad launch entry");
        return m;
    }
}
