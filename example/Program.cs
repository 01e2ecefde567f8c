using System;
using UnityEngine;

/// <summary>
/// Starts a screen: dotnet run --project example -- ModeSelection|CarSelection|CharacterSelection|Gameplay,
/// then one command a line: a method of the screen's script or of the Purchaser with its argument
/// (RightFun, BuyButton, PerformTask true, ActiveTools 2), "platform Android" or "key Escape".
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        Screens.Open(args.Length > 0 ? args[0] : "ModeSelection");
        Console.WriteLine(Screens.State());
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string[] words = line.Trim().Split(' ', 2);
            try
            {
                if (words[0] == "platform")
                    Application.platform = Enum.Parse<RuntimePlatform>(words[1]);
                else if (words[0] == "key")
                    Input.heldKeys.Add(Enum.Parse<KeyCode>(words[1]));
                else if (words[0] != "")
                    Screens.Call(words[0], words.Length > 1 ? words[1] : null);
                Host.Frame();
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
            Input.heldKeys.Clear();
            Console.WriteLine(Screens.State());
        }
    }
}
