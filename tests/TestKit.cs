/*
 * Test helpers: the game started through the host in its own process (so every static starts
 * fresh), with saved progress in a temporary file, and in-process set-up for the rules tests.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

public sealed class Run
{
    public string Output;
    public string Log;
    public string PrefsFile;

    /* The saved value of a key, or null. */
    public string Pref(string key)
    {
        if (!File.Exists(PrefsFile))
        {
            return null;
        }
        string line = File.ReadAllLines(PrefsFile).FirstOrDefault(l => l.StartsWith(key + "\t"));
        return line == null ? null : line.Substring(key.Length + 1);
    }
}

public static class TestKit
{
    /* A temporary saved-progress file holding the given keys. */
    public static string Prefs(params string[] keyValues)
    {
        string file = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid().ToString("N") + ".txt");
        List<string> lines = new List<string>();
        for (int i = 0; i + 1 < keyValues.Length; i += 2)
        {
            lines.Add(keyValues[i] + "\t" + keyValues[i + 1]);
        }
        File.WriteAllLines(file, lines);
        return file;
    }

    /* Starts the host with the commands on its standard input, as README's start command does. */
    public static Run Host(string prefsFile, params string[] commands)
    {
        ProcessStartInfo info = new ProcessStartInfo("dotnet", "\"" + typeof(Host).Assembly.Location + "\"");
        info.RedirectStandardInput = true;
        info.RedirectStandardOutput = true;
        info.RedirectStandardError = true;
        info.StandardInputEncoding = new System.Text.UTF8Encoding(false);
        info.Environment["PLAYERPREFS"] = prefsFile;
        using (Process p = Process.Start(info))
        {
            var err = p.StandardError.ReadToEndAsync();
            var output = p.StandardOutput.ReadToEndAsync();
            p.StandardInput.Write(string.Join("\n", commands) + "\nquit\n");
            p.StandardInput.Close();
            if (!p.WaitForExit(120000))
            {
                p.Kill();
            }
            return new Run { Output = output.Result, Log = err.Result, PrefsFile = prefsFile };
        }
    }

    public static Run Host(params string[] commands)
    {
        return Host(Prefs(), commands);
    }

    /* In-process: what the game logs (standard error) from now on. */
    public static StringWriter Log()
    {
        StringWriter log = new StringWriter();
        Console.SetError(log);
        return log;
    }

    /* In-process: saved progress in a new temporary file, read again by GameVar. */
    public static void FreshPrefs(params string[] keyValues)
    {
        PlayerPrefs.FilePath = Prefs(keyValues);
        typeof(GameVar).GetField("initiliazed", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, false);
        GameVar.init();
    }
}
