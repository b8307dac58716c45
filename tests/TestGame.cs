using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One run of the program through the host, on a prefs file of its own, with what it printed.
/// </summary>
public sealed class TestGame : IDisposable
{
    private readonly StringWriter m_output = new StringWriter();
    private readonly string m_prefsPath;

    public GameHost Host { get; private set; }

    /// <param name="prefs">lines of the prefs file, such as "int Coins=20"</param>
    public TestGame(params string[] prefs)
    {
        m_prefsPath = Path.GetTempFileName();
        // A start that is not the first and comes right after the last, so that neither the
        // first-launch tutorial nor the welcome page shows.
        File.WriteAllLines(m_prefsPath, new[] { "int FirstLaunch=0", "int Tutorial_HowToPlay=1", "string SuspendTimeStamp=" + DateTime.UtcNow });
        File.AppendAllLines(m_prefsPath, prefs);
        Restart();
    }

    /// <summary>
    /// Quits the running program and starts it again on the same prefs file.
    /// </summary>
    public void Restart()
    {
        Host?.Quit();
        Host = new GameHost(m_output, m_prefsPath, 7);
        Host.Start();
    }

    /// <summary>
    /// Runs the commands and answers what they printed.
    /// </summary>
    public string Run(params string[] commands)
    {
        int start = m_output.GetStringBuilder().Length;
        foreach (string command in commands)
        {
            Host.Run(command);
        }
        return m_output.ToString().Substring(start);
    }

    public static T Find<T>(string name) where T : Component => GameHost.Find(name).GetComponent<T>();

    public static string Text(string name) => Find<UnityEngine.UI.Text>(name).text;

    public static bool Shows(string name) => GameHost.Find(name) != null;

    public void Dispose()
    {
        Host.Quit();
        File.Delete(m_prefsPath);
    }
}
