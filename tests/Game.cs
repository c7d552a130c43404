using System;
using System.IO;
using UnityEngine;

/// <summary>Drives the scenes that the example builds through the example's own commands.</summary>
static class Game
{
    internal static void Load(string scene)
    {
        Scenes.Register();
        Engine.LoadScene(scene);
    }

    /// <summary>The room with its tutorial closed.</summary>
    internal static ChobuStatManager Room()
    {
        Load("SampleScene");
        Play("press X");
        return Get<ChobuStatManager>("Chobu");
    }

    internal static void Play(params string[] commands)
    {
        foreach (string command in commands) Program.Execute(command);
    }

    /// <summary>What the game prints while the commands run.</summary>
    internal static string Output(params string[] commands)
    {
        TextWriter console = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        try
        {
            Play(commands);
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString();
    }

    internal static T Get<T>(string name) => GameObject.Find(name).GetComponent<T>();
}
