using System;
using System.IO;
using System.Linq;
using UnityEngine;

/// <summary>Starts the example's scenes on a fresh engine, as `dotnet run --project example` does.</summary>
static class Host
{
    /// <summary>A fresh engine with the settings given ("LOCALE_AREA=CN", ...) and the example's scenes registered, nothing loaded.</summary>
    public static void Reset(bool demo, params string[] settings)
    {
        Engine.Reset();
        foreach (string s in new[] { "GGTYPE", "LANGUAGE_TYPE", "AD_VIDEO", "LOCALE_AREA" }) Environment.SetEnvironmentVariable(s, null);
        foreach (string s in settings) Environment.SetEnvironmentVariable(s.Split('=')[0], s.Split('=')[1]);
        Scenes.Register(demo);
    }

    public static void Boot()
    {
        Engine.Load(0);
        Engine.Run(0.1f);
    }

    public static void Start(params string[] settings)
    {
        Reset(false, settings);
        Boot();
    }

    public static void Play(string command) { Program.Command(command); }
    public static bool Shown(string name) { return Engine.objects.Any(o => o.name == name && o.activeInHierarchy); }
    public static bool Logged(string text) { return Engine.log.Any(l => l.Contains(text)); }
}

/// <summary>A temporary working directory for the test's files.</summary>
class TempDir : IDisposable
{
    string cwd = Environment.CurrentDirectory;
    public string dir = Directory.CreateTempSubdirectory().FullName;
    public TempDir() { Directory.SetCurrentDirectory(dir); }
    public void Dispose()
    {
        Directory.SetCurrentDirectory(cwd);
        Directory.Delete(dir, true);
    }
}
