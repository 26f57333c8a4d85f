// Each test starts the game as a fresh process with its own PlayerPrefs file; the engine is one
// static world, so the tests run one at a time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
    // The static fields of the game and its stand-ins as a new process has them.
    static List<KeyValuePair<FieldInfo, object>> startValues;
    protected const string Menu = "UISceneMenu(Clone)/";
    protected const string Lobby = Menu + "Main/Tabs/Content/Lobby/";
    protected const string Panels = Menu + "Extra/Panels/";
    readonly string prefsPath = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid().ToString("N") + ".json");
    // What the commands answered, and the log (standard error), where script exceptions show.
    protected readonly StringWriter said = new StringWriter();
    protected readonly StringWriter log = new StringWriter();
    protected Commands commands;

    protected GameTest()
    {
        Environment.SetEnvironmentVariable("PLAYERPREFS_PATH", prefsPath);
        Console.SetError(log);
        Restart();
    }

    // A player past the first-time tutorial (unless told otherwise), on the lobby.
    protected UserProfileController Boot(bool tutorialDone = true)
    {
        if (tutorialDone)
            PlayerPrefs.SetInt("KEY_FIRST_TIME_TUTORIAL", 0);
        Player.Start();
        commands = new Commands(said);
        Engine.Run(1);
        return DataController.instance.UserProfile;
    }

    // The start as the player runs it, with these typed lines as its input; what it printed.
    protected static string RunMain(string input)
    {
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetIn(new StringReader(input));
        Console.SetOut(output);
        try
        {
            Program.Main(new string[0]);
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString();
    }

    // A command the player types; it must find its button and raise no script exception.
    protected void Do(string line)
    {
        commands.Run(line);
        Assert.Equal("", said.ToString());
        Assert.False(log.ToString().Contains("Exception:"), log.ToString());
    }

    // The active object at a path (as `show` names it), null when none is.
    protected static GameObject Find(string path)
    {
        return Array.Find(UnityEngine.Object.FindObjectsOfType<Transform>(), t => Commands.PathOf(t) == path)?.gameObject;
    }

    // As a restart of the app: the objects are gone, the static fields start over as in a new
    // process (collections that started empty are emptied) and PlayerPrefs are read again.
    protected void Restart()
    {
        Engine.Reset();
        if (startValues == null)
            startValues = StaticFields();
        foreach (KeyValuePair<FieldInfo, object> start in startValues)
        {
            if (!start.Key.IsInitOnly)
                start.Key.SetValue(null, start.Value);
            if (start.Value is ICollection collection && collection.Count == 0 && start.Value is IList list)
                list.Clear();
            else if (start.Value is ICollection empty && empty.Count == 0 && start.Value is IDictionary dictionary)
                dictionary.Clear();
        }
        Engine.Reset();
        UnityEngine.Random.InitState(7);
    }

    static List<KeyValuePair<FieldInfo, object>> StaticFields()
    {
        List<KeyValuePair<FieldInfo, object>> fields = new List<KeyValuePair<FieldInfo, object>>();
        foreach (Assembly assembly in new[] { typeof(DataController).Assembly, typeof(Engine).Assembly })
        {
            foreach (Type declared in assembly.GetTypes())
            {
                // Singleton<T> keeps its statics in each closed type that a class derives from.
                Type type = declared.BaseType != null && declared.BaseType.IsConstructedGenericType ? declared.BaseType : declared;
                if (type.ContainsGenericParameters)
                    continue;
                RuntimeHelpers.RunClassConstructor(type.TypeHandle);
                foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!field.IsLiteral)
                        fields.Add(new KeyValuePair<FieldInfo, object>(field, field.GetValue(null)));
                }
            }
        }
        return fields;
    }

    public void Dispose()
    {
        Console.SetError(new StreamWriter(Console.OpenStandardError()) { AutoFlush = true });
        Engine.Reset();
        File.Delete(prefsPath);
    }
}
