using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One run of the game as play/ starts it: a fresh engine, a fresh data folder, the same scenes
/// and the same typed input. Collects the errors and exceptions that the game logs.
/// </summary>
public sealed class Session : IDisposable
{
    public readonly string DataPath;
    public readonly List<string> Errors = new List<string>();

    public Session(string dataPath = null, bool boot = true)
    {
        Engine.Reset();
        DataPath = dataPath ?? Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(DataPath);
        Application.persistentDataPath = DataPath;
        Application.logMessageReceived += OnLog;
        if (boot)
            Program.Boot();
    }

    void OnLog(string text, string stack, LogType type)
    {
        if (type == LogType.Error || type == LogType.Exception)
            Errors.Add(text);
    }

    /// <summary>Runs typed input lines, as play/ reads them, and returns what they printed.</summary>
    public string Run(params string[] lines)
    {
        var output = new StringWriter();
        foreach (string line in lines)
            Program.Execute(line, output);
        return output.ToString();
    }

    public void Dispose()
    {
        Application.logMessageReceived -= OnLog;
        Engine.Reset();
    }
}
