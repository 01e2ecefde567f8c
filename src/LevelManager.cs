/*
 * Checks the tasks done against the current level's required count; once it is reached, marks the
 * game complete, shows LevelComplete and raises the saved level.
 */
using UnityEngine;

public class LevelManager : MonoBehaviour {
    public static LevelManager Instance;
    public GameObject PlayerMain;
    public GameObject LevelComplete;
    public int[] levelTasks;           // the tasks to do in each level, one count a level

    void Awake()
    {
        Instance = this;
    }

    public void OnLevelCheck()
    {
        int level = GameManager.Instance.CurrentLevel;
        // Levels count from 1, so level 3 needs levelTasks[2] tasks.
        if (GameManager.Instance.Objectives >= levelTasks[level - 1])
        {
            GameManager.Instance.GameStatus = "Complete";
            LevelComplete.SetActive(true);
            if (Preferences.Instance.Level <= level)
            {
                Preferences.Instance.Level = level + 1;
            }
        }
    }
}
