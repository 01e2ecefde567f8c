/*
 * Keeps shared game state (level, objectives, selected car, character and tool, and assorted
 * flags) in one lazily created object that any script can reach, and forwards level checks to the
 * scene's LevelManager. Being a plain class, its values persist across scene loads.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameManager {
    private static GameManager instance;
    public string GameStatus;
    public int Objectives;
    public int CurrentLevel = 1;
    public int SessionStatus;
    public int currentTool;
    public int markerCounter;
    public bool once = true;
    public int currentCar = 1;
    public int currentCarmode1 = 1;
    public bool onceTool = true;
    public bool nextMarker = true;
    public bool onceHand;
    public bool handClosed;
    public bool isCarmode;
    public bool GaragePoint;
    public bool isDialogue;
    public bool IsGameStart;
    public int currentCharacter = 1;
    public int currentVehicle = 1;

    /// <summary>
    /// Private, so Instance is the only way to obtain the object.
    /// </summary>
    private GameManager()
    {

    }

    public static GameManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new GameManager();
            }
            return instance;
        }
    }

    public void LevelCheck()
    {
        // Looks the controller up by tag on every call, so the loaded scene must contain an object
        // tagged GameController with a LevelManager attached.
        GameObject.FindGameObjectWithTag("GameController").GetComponent<LevelManager>().OnLevelCheck();
    }

}
