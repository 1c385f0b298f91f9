using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

// The engine and PlayerPrefs are static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the example's own scenes and drives them with its typed commands.</summary>
static class Game
{
    static StringWriter output;
    public static string Printed => output.ToString();
    /// <summary>Where the next launch looks up the country; no server listens there unless a test starts one.</summary>
    public static string LookupUrl;
    public static int Today => DateTime.Today.Year * 10000 + DateTime.Today.Month * 100 + DateTime.Today.Day;

    /// <summary>Empty prefs but those given; the country lookup is done unless LanguageSet is given as 0.</summary>
    public static void Launch(params (string key, int value)[] prefs)
    {
        PlayerPrefs.Values.Clear();
        PlayerPrefs.SetInt("LanguageSet", 1);
        PlayerPrefs.SetInt("AdsDay", Today);
        foreach (var p in prefs) PlayerPrefs.SetInt(p.key, p.value);
        Environment.SetEnvironmentVariable("GEO_URL", LookupUrl ?? "http://127.0.0.1:9/");
        LookupUrl = null;
        output = new StringWriter();
        Console.SetOut(output);
        Program.Launch();
    }

    public static void Do(params string[] commands)
    {
        foreach (var c in commands) Program.Do(c);
    }

    public static GameObject Find(string name) => GameObject.Find(name);
    public static int Pref(string key) => PlayerPrefs.GetInt(key);
    public static T Field<T>(object o, string name) => (T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(o);
    public static string Text(string name) => Find(name).GetComponent<UnityEngine.UI.Text>().text;
    public static Rigidbody2D Body(string ball) => Find(ball).GetComponent<Rigidbody2D>();
    public static int Count(string printed) => Printed.Split(printed).Length - 1;

    /// <summary>The value after each frame for the given time.</summary>
    public static List<T> Sample<T>(float seconds, Func<T> value)
    {
        var values = new List<T>();
        for (int i = 0; i < Math.Round(seconds / Engine.FrameTime); i++) { Engine.Frame(); values.Add(value()); }
        return values;
    }
}
