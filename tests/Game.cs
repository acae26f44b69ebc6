using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// The game keeps its state in statics, as a Unity game does.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs the example's scene as a user runs the example, and reads what it prints.
/// </summary>
internal static class Game
{
    private static readonly Dictionary<FieldInfo, object> LaunchValues = new Dictionary<FieldInfo, object>();

    /// <summary>
    /// A fresh start of the program: statics as at launch, the scene built and woken.
    /// </summary>
    public static string Start(string prefs = null)
    {
        PlayerLoop.Unload();
        Relaunch(typeof(GameController).Assembly);
        Relaunch(typeof(PlayerLoop).Assembly);
        return Capture(() => Program.Start(prefs ?? Path.GetTempFileName(), 1));
    }

    /// <summary>
    /// A start on a PlayerPrefs file that holds these lines, then two seconds of the main menu.
    /// </summary>
    public static string StartMenu(params string[] prefsLines)
    {
        string prefs = Path.GetTempFileName();
        File.WriteAllLines(prefs, prefsLines);
        Start(prefs);
        Run("wait 2");
        return prefs;
    }

    public static string Run(params string[] commands)
    {
        return Capture(() => Array.ForEach(commands, Program.Execute));
    }

    /// <summary>
    /// The lines of a show command.
    /// </summary>
    public static string[] Show()
    {
        return Run("show").Split('\n', StringSplitOptions.RemoveEmptyEntries);
    }

    public static string Tap(GameObject target)
    {
        Vector2 point = Program.ScreenPoint(target);
        return Run(FormattableString.Invariant($"tap {point.x} {point.y}"));
    }

    /// <summary>
    /// Starts a round: Play, then a tap on the background once the tutorial is up.
    /// </summary>
    public static string Play()
    {
        return Run("tap Play", "wait 1", "tap 540 1400");
    }

    /// <summary>
    /// Plays on for the given time, tapping whenever the player falls below the hole of the next
    /// ring.
    /// </summary>
    public static string Fly(float seconds)
    {
        return Capture(delegate
        {
            for (int i = 0; i < seconds * 60f; i++)
            {
                Vector3 player = Player.Instance.CachedTransform.position;
                Element ring = PoolCollection.GetPool(LevelGenerator.EElementType.Ring).Elements
                    .Where(r => r.CachedTransform.position.x + 1f > player.x).OrderBy(r => r.CachedTransform.position.x).First();
                bool low = player.y < ring.CachedTransform.position.y - 0.5f && Player.Instance.CachedRigidbody2d.velocity.y <= 0f;
                Program.Execute(low ? "tap 540 1400" : "wait 0.01");
            }
        });
    }

    public static bool IsShown(string name)
    {
        return Program.Find(name) != null;
    }

    public static string Capture(Action action)
    {
        TextWriter console = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(console);
        }

        return output.ToString();
    }

    /// <summary>
    /// Puts every static back to its value at launch, as a new start of the program would.
    /// </summary>
    private static void Relaunch(Assembly assembly)
    {
        foreach (Type type in assembly.GetTypes().Where(t => !t.ContainsGenericParameters))
        {
            foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                if (field.IsLiteral || field.IsInitOnly)
                {
                    continue;
                }

                if (LaunchValues.TryGetValue(field, out object value))
                {
                    field.SetValue(null, value);
                }
                else
                {
                    LaunchValues[field] = field.GetValue(null);
                }
            }
        }
    }
}
