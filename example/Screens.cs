using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The host's part: lays out a screen's objects as its scene would, passes on the button presses and
/// animation events, and reads back the state.
/// </summary>
public static class Screens
{
    // Windows and panels that the scenes hold hidden until the scripts show them.
    static readonly string[] hidden = { "Loading", "loading", "NoAddDilog", "EnoughCash", "Reward", "UnlockAllDialogue", "videoNotAvailable", "LevelComplete", "playerTools" };
    static readonly List<GameObject> made = new List<GameObject>();
    static readonly List<GameObject> asleep = new List<GameObject>();
    static MonoBehaviour script;
    // The methods called by a button that the scripts can make unusable, and that button.
    static readonly Dictionary<string, string> buttons = new Dictionary<string, string> { { "Mode2", "CarMode" } };

    /// <summary>
    /// Closes the screen open before, lays out ModeSelection, CarSelection, CharacterSelection or Gameplay,
    /// and runs its first frame; returns the screen's script.
    /// </summary>
    public static MonoBehaviour Open(string screen)
    {
        Host.CloseScene();
        Host.loadedScene = -1;
        made.Clear();
        asleep.Clear();
        new GameObject("Main Camera") { tag = "MainCamera" }.AddComponent<Camera>();
        Purchaser purchaser = new GameObject("Purchaser").AddComponent<Purchaser>();
        purchaser.inapps = new[] { "remove_ads", "coins_2500", "coins_5000", "coins_10000", "coins_15000", "challenge_mode",
            "all_levels", "all_vehicles", "all_characters", "everything" }
            .Select((id, i) => new InappsIds { Id = id, isConsumable = i >= 1 && i <= 4 }).ToArray();
        switch (screen)
        {
            case "ModeSelection":
                script = Place<ModeSelection>(screen, 0);
                ((ModeSelection)script).CarMode.interactable = false;
                break;
            case "CarSelection":
                script = Place<CarSelection>(screen, 6);
                ((CarSelection)script).prices = new[] { 0, 500, 1000, 1500, 2000, 3000 };
                break;
            case "CharacterSelection":
                script = Place<CharacterSelection>(screen, 3);
                ((CharacterSelection)script).prices = new[] { 0, 1000, 2000 };
                break;
            case "Gameplay":
                LevelManager level = Place<LevelManager>("GameController", 0);
                level.gameObject.tag = "GameController";
                level.levelTasks = new[] { 3, 4, 5, 6, 7, 8, 9, 10, 11, 12 };
                MechanicController mechanic = level.PlayerMain.AddComponent<MechanicController>();
                Lay(mechanic, 3);
                mechanic.sounds = new[] { "Hammer", "Drill", "Spanner" }.Select(sound => new AudioClip { name = sound }).ToArray();
                script = Place<PlayerTaskPerformScript>("Model", 0);
                break;
            default:
                throw new ArgumentException("No screen " + screen);
        }
        foreach (GameObject go in asleep) go.SetActive(true);
        Host.Frame();
        return script;
    }

    // Adds the script to a new object and lays out its fields before the object wakes, as a scene does.
    static T Place<T>(string name, int count) where T : MonoBehaviour, new()
    {
        GameObject go = new GameObject(name);
        go.SetActive(false);
        asleep.Add(go);
        T placed = go.AddComponent<T>();
        Lay(placed, count);
        return placed;
    }

    // Gives each inspector field that is an object or a component an object named after the field,
    // count of them for an array.
    static void Lay(Component owner, int count)
    {
        foreach (FieldInfo field in owner.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            Type type = field.FieldType;
            if (type == typeof(GameObject))
                field.SetValue(owner, Make(field.Name));
            else if (type == typeof(GameObject[]))
                field.SetValue(owner, Enumerable.Range(1, count).Select(i => Make(field.Name + i)).ToArray());
            else if (type.IsSubclassOf(typeof(Component)))
                field.SetValue(owner, typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(type).Invoke(Make(field.Name), null));
        }
    }

    static GameObject Make(string name)
    {
        GameObject go = new GameObject(name);
        go.SetActive(!hidden.Any(name.StartsWith));
        made.Add(go);
        return go;
    }

    /// <summary>
    /// Calls a public method of the screen's script or of the Purchaser, with its argument, as a button or an
    /// animation event does.
    /// </summary>
    public static void Call(string method, string argument)
    {
        if (buttons.TryGetValue(method, out string button) && !made.Find(go => go.name == button).GetComponent<Button>().interactable)
            throw new ArgumentException(button + " is not usable");
        foreach (object target in new object[] { script, Purchaser.Instance })
        {
            MethodInfo found = target.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
            if (found == null) continue;
            object[] arguments = found.GetParameters().Select(p => Convert.ChangeType(argument, p.ParameterType)).ToArray();
            found.Invoke(target, BindingFlags.DoNotWrapExceptions, null, arguments, null);
            return;
        }
        throw new ArgumentException("No command " + method);
    }

    /// <summary>
    /// Each object laid out, on or off, with its text, fill or sound, then the coins, the level, the scene loaded
    /// and, in gameplay, the tasks done and the tool in hand.
    /// </summary>
    public static string State()
    {
        StringBuilder state = new StringBuilder();
        foreach (GameObject go in made)
        {
            state.Append(go.name).Append(go.activeSelf ? " on" : " off");
            Text text = go.GetComponent<Text>();
            Image image = go.GetComponent<Image>();
            Button button = go.GetComponent<Button>();
            AudioSource audio = go.GetComponent<AudioSource>();
            ParticleSystem particles = go.GetComponent<ParticleSystem>();
            if (text) state.Append(" \"").Append(text.text).Append('"');
            if (image) state.Append(" fill ").Append(image.fillAmount);
            if (button) state.Append(button.interactable ? " usable" : " not usable");
            if (audio && audio.clip) state.Append(" last played ").Append(audio.clip.name);
            if (particles) state.Append(particles.isPlaying ? " playing" : " stopped");
            state.AppendLine();
        }
        state.Append("coins ").Append(Preferences.Instance.Coins)
            .Append(", level ").Append(Preferences.Instance.Level)
            .Append(", scene loaded ").Append(Host.loadedScene);
        if (script is PlayerTaskPerformScript)
            state.Append(", tasks done ").Append(GameManager.Instance.Objectives).Append(", tool ").Append(GameManager.Instance.currentTool);
        return state.ToString();
    }
}
