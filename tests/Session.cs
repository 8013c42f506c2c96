using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using PlayerHost;
using UnityEngine;
using Xunit;

/// <summary>
/// One start of the game in this process, as `dotnet run --project host` makes it: static state is
/// set back to what a new process holds, the preferences live in their own file, and the host's
/// output is kept. A script exception fails the test.
/// </summary>
public sealed class Session : IDisposable
{
    readonly string prefsFile;
    readonly TextWriter console = Console.Out;
    readonly StringWriter output = new StringWriter();
    public Player Player { get; private set; }

    Session(string prefsFile, Action setup)
    {
        this.prefsFile = prefsFile;
        Console.SetOut(output);
        ResetStatics();
        PlayerPrefs.Open(prefsFile);
        if (setup != null) setup();
        Player = new Player(prefsFile);
    }

    /// <summary>A first launch; setup may save preferences before the game starts.</summary>
    public static Session Start(Action setup = null)
    {
        return new Session(Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid() + ".prefs"), setup);
    }

    /// <summary>A start with the tutorial already completed, on the main menu.</summary>
    public static Session AtMenu(Action setup = null)
    {
        return Start(() =>
        {
            PlayerPrefs.SetString("TutorialCompleted", "true");
            if (setup != null) setup();
        });
    }

    /// <summary>The next start, going on from this one's saved preferences.</summary>
    public Session Restart()
    {
        Console.SetOut(console);
        return new Session(prefsFile, null);
    }

    /// <summary>Runs host commands and returns what they printed.</summary>
    public string Run(params string[] commands)
    {
        int start = output.GetStringBuilder().Length;
        foreach (string command in commands) Player.Run(command);
        return output.ToString().Substring(start);
    }

    /// <summary>Pages and buttons are shown and hidden by their scale, one or zero.</summary>
    public static void Shown(GameObject shown)
    {
        Assert.Equal(Vector3.one, shown.transform.localScale);
    }

    public static void Hidden(GameObject hidden)
    {
        Assert.Equal(Vector3.zero, hidden.transform.localScale);
    }

    public void Dispose()
    {
        Console.SetOut(console);
        File.Delete(prefsFile);
        Assert.DoesNotContain("Exception", output.ToString());
    }

    static Dictionary<FieldInfo, object> initial;

    /// <summary>
    /// Static fields go back to what a new process holds: the values read before the game first ran,
    /// and a new empty object where that was an object (a list, a dictionary).
    /// </summary>
    static void ResetStatics()
    {
        if (initial == null)
        {
            initial = new Dictionary<FieldInfo, object>();
            foreach (Assembly assembly in new[] { typeof(MenuManager).Assembly, typeof(EngineLoop).Assembly, typeof(Player).Assembly })
            {
                foreach (Type type in assembly.GetTypes().Where(t => !t.Name.Contains("<") && !t.ContainsGenericParameters))
                {
                    foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (!field.IsLiteral && !field.IsInitOnly) initial[field] = field.GetValue(null);
                    }
                }
            }
        }
        foreach (KeyValuePair<FieldInfo, object> field in initial)
        {
            object value = field.Value;
            field.Key.SetValue(null, value == null || value is string || value.GetType().IsValueType ? value : Activator.CreateInstance(value.GetType()));
        }
    }
}
