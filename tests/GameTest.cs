using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each case starts as a fresh program start: the static state of the game and of the stand-ins is
/// set back, PlayerPrefs go to the tests' own file, and what the program prints is kept. A case
/// fails if the engine caught an exception from a script.
/// </summary>
public abstract class GameTest : IDisposable
{
    static readonly string prefs = Path.Combine(Path.GetTempPath(), $"game-tests-{Environment.ProcessId}.txt");
    readonly TextWriter console = Console.Out;
    readonly StringWriter output = new StringWriter();

    protected GameTest()
    {
        File.Delete(prefs);
        Console.SetOut(output);
    }

    public void Dispose()
    {
        Console.SetOut(console);
        Assert.DoesNotContain("Exception", Output);
    }

    protected string Output => output.ToString();

    /// <summary>The game's and the stand-ins' static fields as the program starts with them.</summary>
    static readonly (FieldInfo field, object value)[] initial = typeof(GameManager).Assembly.GetTypes()
        .Where(t => !t.IsDefined(typeof(CompilerGeneratedAttribute)))
        .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
        .Where(f => !f.IsLiteral && !f.IsInitOnly)
        .Select(f => (f, f.GetValue(null)))
        .ToArray();

    /// <summary>Starts the program on a scene, as the host's start does; the PlayerPrefs file is kept.</summary>
    protected static void Start(string scene)
    {
        foreach (var (field, value) in initial)
        {
            bool plain = value == null || value is string || value.GetType().IsValueType;
            field.SetValue(null, plain ? value : Activator.CreateInstance(value.GetType(), true));
        }
        PlayerPrefs.path = prefs;
        Host.Start(scene);
    }

    protected static void Run(params string[] commands)
    {
        foreach (string command in commands) Host.Run(command);
    }

    protected static GameObject At(string path) => Host.Find(path);
    protected static string TextAt(string path) => At(path).GetComponent<Text>().text;
    protected static Vector3 Velocity(string path) => At(path).GetComponent<Rigidbody>().velocity;

    protected static void AssertColor(int r, int g, int b, Color color)
    {
        Assert.Equal(r / 255f, color.r, 3);
        Assert.Equal(g / 255f, color.g, 3);
        Assert.Equal(b / 255f, color.b, 3);
    }
}
