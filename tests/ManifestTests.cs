/*
 * Exercises Manifest.Parse on a full manifest, on malformed lines that must raise
 * InvalidDataException, on a non-numeric size that surfaces as FormatException, and on repeated or
 * absent launch lines.
 */
using System;
using System.IO;
using Xunit;

public class ManifestTests {
    const string H = "aaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaa";

    [Fact]
    public void ParsesEveryRecord() {
        // Expects the uppercased hash back as H, slashes turned into backslashes, the space inside
        // a path kept, and the unknown size key passed over without error.
        var m = Manifest.Parse("version=1.2\r\nlaunch=app.exe\r\nfile=" + H.ToUpperInvariant()
            + " 10 data/my file.txt\r\nfile=" + H + " 5 x.dll\r\nmove=old/a.txt new.txt\r\nsize=99\r\n");
        Assert.Equal("1.2", m.Version);
        Assert.Equal("app.exe", m.Launch);
        Assert.Equal(2, m.Files.Count);
        Assert.Equal((H, 10L, "data\\my file.txt"), (m.Files[0].Sha256, m.Files[0].Size, m.Files[0].Path));
        Assert.Equal((H, 5L, "x.dll"), (m.Files[1].Sha256, m.Files[1].Size, m.Files[1].Path));
        Assert.Equal(new[] { "old\\a.txt", "new.txt" }, Assert.Single(m.Moves));
    }

    [Theory]
    [InlineData("file=" + H + " 1")]
    [InlineData("file=abc 1 a.txt")]
    [InlineData("file=" + H + " 1 ../a.txt")]
    [InlineData("move=a b c")]
    [InlineData("move=a ")]
    [InlineData("launch=bin/app.exe")]
    public void RejectsBadLines(string line) {
        Assert.Throws<InvalidDataException>(() => Manifest.Parse(line));
    }

    [Fact]
    public void LeavesBadSizeToLongParse() {
        Assert.Throws<FormatException>(() => Manifest.Parse("file=" + H + " ten a.txt"));
    }

    [Fact]
    public void LaterLaunchReplacesEarlierAndDefaultsToZ() {
        // A slashed launch value alone is rejected, yet here the test expects b.exe, so only the
        // value left after the last launch line is judged.
        Assert.Equal("b.exe", Manifest.Parse("launch=x/a.exe\nlaunch=b.exe").Launch);
        Assert.Equal("z.exe", Manifest.Parse("version=1").Launch);
    }
}
