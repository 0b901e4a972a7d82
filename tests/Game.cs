using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PinAway.Tests
{
    // Plays the game as `dotnet run --project host` does: the typed commands in, a status line out after each.
    static class Game
    {
        public static readonly string[] ToGameplay = { "press space", "wait 3", "click Start", "wait 1" };
        public static readonly string[] ToHidingPlace = ToGameplay.Concat(new[] { "move 0 -1", "wait 1.2", "move 0 0", "wait 3" }).ToArray();
        public static readonly string[] IntoSight = ToHidingPlace.Concat(new[] { "move 1 0", "wait 1.2", "move 0 0", "wait 1" }).ToArray();

        public static string Log { get; private set; }

        public static string[] Play(params string[] commands) => PlayFrom(0, commands);

        public static string[] PlayFrom(int scene, params string[] commands)
        {
            var start = new ProcessStartInfo("dotnet") { RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true };
            start.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "PinAway.Host.dll"));
            start.ArgumentList.Add(scene.ToString());
            using var process = Process.Start(start);
            process.StandardInput.Write(string.Join("\n", commands) + "\n");
            process.StandardInput.Close();
            var log = process.StandardError.ReadToEndAsync();
            var lines = process.StandardOutput.ReadToEnd().Split('\n', StringSplitOptions.RemoveEmptyEntries);
            process.WaitForExit();
            Log = log.Result;
            return lines;
        }

        public static float Number(string line, string pattern) =>
            float.Parse(Regex.Match(line, pattern).Groups[1].Value, CultureInfo.InvariantCulture);

        public static float BallX(string line) => Number(line, @"ball \((-?[\d.]+),");
        public static float BallZ(string line) => Number(line, @"ball \(-?[\d.]+, (-?[\d.]+)\)");
        public static float HealthShown(string line) => Number(line, @"health (\d+)");
        public static string PinShown(string line) => Regex.Match(line, @"pin \([^)]*\)").Value;
    }
}
