using System;
using System.Diagnostics;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in keeps one scene, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts on an empty scene, with the prefs in a file of this test run's own.
/// </summary>
public abstract class SceneTest
{
    static SceneTest()
    {
        Environment.SetEnvironmentVariable("PLAYERPREFS_PATH", Path.Combine(Path.GetTempPath(), "runner-prefs-" + Guid.NewGuid() + ".txt"));
    }

    protected SceneTest()
    {
        Host.Reset();
    }

    protected static T Find<T>(string name) where T : class
    {
        return GameObject.Find(name).GetComponent<T>();
    }

    /// <summary>
    /// Presses at the screen point in one frame and releases in the next.
    /// </summary>
    protected static void Tap(float x, float y)
    {
        Host.Tap(new Vector3(x, y, 0));
        Host.Run(2);
    }

    protected static void Back()
    {
        Host.PressKey(KeyCode.Escape);
        Host.Run(2);
    }

    protected static bool Printed(string line)
    {
        return Host.Output.Contains(line);
    }

    /// <summary>
    /// Runs the example program on a scene with the given input and prefs file, as a restart
    /// would, and returns what it prints.
    /// </summary>
    protected static string[] RunExample(string scene, string prefsPath, string input)
    {
        var start = new ProcessStartInfo("dotnet", "Example.dll " + scene)
        {
            WorkingDirectory = AppContext.BaseDirectory,
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
        };
        start.Environment["PLAYERPREFS_PATH"] = prefsPath;
        using (Process process = Process.Start(start))
        {
            process.StandardInput.Write(input);
            process.StandardInput.Close();
            string output = process.StandardOutput.ReadToEnd();
            process.WaitForExit();
            return output.Split('\n', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
        }
    }
}
