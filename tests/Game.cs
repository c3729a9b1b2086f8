// What every test starts from: a clean engine, MyDefine and saved data, the program started as
// the host starts it, and its printed lines captured.
using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class Game : IDisposable
{
    protected readonly StringWriter output = new StringWriter();
    protected readonly StringWriter log = new StringWriter();
    readonly string prefs = Path.GetTempFileName();

    protected Game()
    {
        foreach (var f in typeof(MyDefine).GetFields(BindingFlags.Public | BindingFlags.Static))
            f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
        UnityEngine.Random.seed = 1;
        GoogleMobileAdsPlugin.offline = false;
        Console.SetOut(output);
        Console.SetError(log);
    }

    // Starts the program on the welcome screen with these saved key=value lines.
    protected void Start(params string[] saved)
    {
        File.WriteAllLines(prefs, saved);
        Program.Start(prefs);
    }

    // Runs host commands; returns what they printed.
    protected string Run(params string[] commands)
    {
        int from = output.GetStringBuilder().Length;
        foreach (var command in commands) Commands.Run(command);
        return output.ToString().Substring(from);
    }

    // Runs frames until the condition holds, for at most that many seconds; says whether it held.
    protected static bool Until(Func<bool> condition, float seconds)
    {
        for (float t = 0; t < seconds; t += Engine.FrameTime)
        {
            if (condition()) return true;
            Engine.Step();
        }
        return condition();
    }

    // The battle, reached from the menu's Play on map 1 as a player does.
    protected void Battle(params string[] saved)
    {
        Start(saved);
        Run("click BPlay", "wait 0.1", "click BPlay", "wait 0");
    }

    protected static int Health { get { return Get<PlayerHealth>("Player").health; } }

    protected static GameObject Find(string name) { return GameObject.Find(name); }

    protected static T Get<T>(string name) where T : Component { return GameObject.Find(name).GetComponent<T>(); }

    public void Dispose()
    {
        Console.SetOut(new StreamWriter(Console.OpenStandardOutput()) { AutoFlush = true });
        Console.SetError(new StreamWriter(Console.OpenStandardError()) { AutoFlush = true });
        File.Delete(prefs);
        Assert.True(Engine.exceptions == 0, log.ToString());
    }
}
