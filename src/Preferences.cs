using UnityEngine;

/// <summary>
/// The player's saved values, each kept in PlayerPrefs under its own name.
/// </summary>
public class Preferences {
    private static Preferences instance;

    private Preferences()
    {

    }

    public static Preferences Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new Preferences();
            }
            return instance;
        }
    }

    public int Coins
    {
        get { return PlayerPrefs.GetInt("Coins", 0); }
        set { PlayerPrefs.SetInt("Coins", value); }
    }

    public int RemoveAds
    {
        get { return PlayerPrefs.GetInt("RemoveAds", 0); }
        set { PlayerPrefs.SetInt("RemoveAds", value); }
    }

    public int IsCarModeOn
    {
        get { return PlayerPrefs.GetInt("IsCarModeOn", 0); }
        set { PlayerPrefs.SetInt("IsCarModeOn", value); }
    }

    // The highest level open to the player.
    public int Level
    {
        get { return PlayerPrefs.GetInt("Level", 1); }
        set { PlayerPrefs.SetInt("Level", value); }
    }
}
