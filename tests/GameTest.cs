using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts the host afresh, as a new run of the program, with its own save folder,
/// and reads what the game printed.</summary>
public abstract class GameTest : IDisposable
{
    readonly TextWriter console = Console.Out;
    protected readonly StringWriter Output = new StringWriter();

    protected GameTest()
    {
        Application.persistentDataPath = Directory.CreateTempSubdirectory("game").FullName;
        Console.SetOut(Output);
        Restart();
    }

    /// <summary>A new run of the program on the same save folder.</summary>
    protected void Restart()
    {
        MainMenuController.DirectLS = false;
        CharacterSelect.SelectedCharacterIndex = 0;
        Engine.Reset();
        Host.Start();
    }

    protected void Run(params string[] lines)
    {
        foreach (string line in lines) Host.Execute(line);
    }

    /// <summary>Buys a melee weapon (Axe, PickAxe) in the shop, as a player does.</summary>
    protected void BuyMelee(string weapon) { Run("send GameManager AddCash 120", "enter Player Shop_melee_" + weapon, "press BuyButton"); }

    /// <summary>Buys a melee weapon, switches to it (past the fists) and swings it.</summary>
    protected void Swing(string w) { BuyMelee(w); Run("send GameManager Switch_MeleeWeapon", "send GameManager Switch_MeleeWeapon", "send GameManager MeleeAttackStart", "send Player SetMeleeHittingTrue"); }

    /// <summary>Walks up to a resource and hits it n times with the weapon.</summary>
    protected void Hit(string w, string r, int n) { Run("enter Player " + r); for (int i = 0; i < n; i++) Run("enter " + w + " " + r); }

    protected static GameObject Find(string path) { return Host.Find(path); }
    protected static T Get<T>(string path) { return Host.Find(path).GetComponent<T>(); }
    protected static string TextOf(string path) { return Get<Text>(path).text; }
    protected static bool Active(string path) { return Host.Find(path).activeSelf; }

    public void Dispose() { Console.SetOut(console); }
}
