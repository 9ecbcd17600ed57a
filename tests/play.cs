using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

// Each test is a new run of the host, as its start command begins one: a fresh engine, its own
// PlayerPrefs file and an empty cloud, at scene_title.
public abstract class play : IDisposable
{
    protected readonly string prefsFile = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".prefs");

    protected play()
    {
        Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", prefsFile);
        host.start();
    }

    public void Dispose()
    {
        File.Delete(prefsFile);
    }

    // Runs the host's commands and gives back what they printed.
    protected static string run(params string[] commands)
    {
        TextWriter console = Console.Out;
        StringWriter printed = new StringWriter();
        Console.SetOut(printed);
        try
        {
            foreach (string command in commands) host.command(command);
        }
        finally
        {
            Console.SetOut(console);
        }
        return printed.ToString();
    }

    // Runs frames until the condition holds, at most the given number.
    protected static bool until(Func<bool> condition, int frames)
    {
        for (int i = 0; i < frames && !condition(); i++) run("wait 1");
        return condition();
    }

    protected static T get<T>(string name) => GameObject.Find(name).GetComponent<T>();
    protected static string text(string name) => get<Text>(name).text;
    protected static int count(string name) => Engine.liveObjects.Count(o => o.name == name);

    protected static void toGame() => run("click start", "wait 300");

    // The local high scores a finished game leaves.
    protected static void localTopThree(int first, int second, int third)
    {
        PlayerPrefs.SetInt("HighScore1", first);
        PlayerPrefs.SetInt("HighScore2", second);
        PlayerPrefs.SetInt("HighScore3", third);
    }

    // BP as kills would bring it.
    protected static void earn(int bp) => get<bp_Manager>("BPManager").addBP(bp);
}
