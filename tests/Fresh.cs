using System;
using System.IO;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

// GameManager, Preferences, PlayerPrefs and the Purchaser's store are shared: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts each test on a new game: no saved values, the desktop platform, a new session, and the log read back.
/// </summary>
public abstract class Fresh : IDisposable
{
    readonly TextWriter console = Console.Out;
    readonly StringWriter log = new StringWriter();

    protected Fresh()
    {
        PlayerPrefs.DeleteAll();
        Application.platform = RuntimePlatform.LinuxPlayer;
        Input.heldKeys.Clear();
        GameManager game = GameManager.Instance;
        game.isDialogue = false;
        game.Objectives = 0;
        game.GameStatus = null;
        game.CurrentLevel = 1;
        game.currentTool = 0;
        Console.SetOut(log);
    }

    protected string Log { get { return log.ToString(); } }

    protected static void Frames(int count)
    {
        for (int i = 0; i < count; i++) Host.Frame();
    }

    // What the store hands the Purchaser once a product is paid for.
    protected static PurchaseEventArgs Paid(int product)
    {
        return new PurchaseEventArgs(new Product(Purchaser.Instance.inapps[product].Id));
    }

    public void Dispose()
    {
        Console.SetOut(console);
    }
}
