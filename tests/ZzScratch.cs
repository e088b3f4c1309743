using System;
using System.IO;
using Xunit;
using UnityEngine;

[Collection("in-process")]
public class ZzScratch
{
    [Fact]
    public void Run()
    {
        string cmds = Environment.GetEnvironmentVariable("SCRATCH");
        if (cmds == null) return;
        PlayerPrefs.FilePath = TestKit.Prefs(File.ReadAllLines(Environment.GetEnvironmentVariable("SCRATCH_PREFS") ?? "/dev/null"));
        Host.Start();
        GameHelper.NEXTSCENE = 3;
        GameVar.levelSmall = int.Parse(Environment.GetEnvironmentVariable("SCRATCH_LEVEL") ?? "0");
        GameVar.gameMode = GameMode.Single;
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        foreach (string line in File.ReadAllLines(cmds))
        {
            if (line.StartsWith("state")) { var gc = GameController.Instance(); sb.Append("STATE " + gc.arrowState + " ts=" + Time.timeScale + "\n"); continue; }
            sb.Append(Host.Command(line));
        }
        foreach (var e in Engine.Errors) sb.Append("ERR " + e + "\n");
        File.WriteAllText("/tmp/scratch/out.txt", sb.ToString());
    }
}
