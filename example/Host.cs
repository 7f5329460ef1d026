// The host: plays Unity's part and no more. It loads the scenes in build order, runs frames, passes
// on clicks, keys and contacts, and prints what a player would see.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

public class Host
{
    /// <summary>Build order. Level 0, the game's first scene, is not among the files: it goes on to the menu.</summary>
    public static readonly string[] Levels = { "First", "MainMenu", "GamePlay" };
    public MainMenu Menu;
    public GamePlayDesign Game;

    public Host()
    {
        Application.levelToLoad = 0;
        Frame();
    }

    MonoBehaviour Script { get { return Menu != null ? Menu : Game; } }

    /// <summary>Runs one frame, or carries out a scene load already asked for, then any load asked for in it.</summary>
    public void Frame()
    {
        if (Application.levelToLoad == null) PlayerLoop.Frame();
        while (Application.levelToLoad != null)
        {
            object level = Application.levelToLoad;
            Application.levelToLoad = null;
            int index = level is string name ? Array.IndexOf(Levels, name) : (int)level;
            PlayerLoop.Unload();
            Menu = null;
            Game = null;
            Application.loadedLevel = Math.Max(index, 1);
            if (Application.loadedLevel == 1) Menu = Scenes.Menu();
            else Game = Scenes.GamePlay();
            PlayerLoop.Frame();
        }
    }

    /// <summary>
    /// One command: a public method of the scene's script with its argument, "key Escape",
    /// "wait S" or "touch TAG". Returns what is then shown.
    /// </summary>
    public string Run(string line)
    {
        string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return "";
        string arg = words.Length > 1 ? words[1].Trim() : null;
        int frames = 1;
        if (words[0] == "wait") frames = (int)Math.Round(float.Parse(arg, CultureInfo.InvariantCulture) / PlayerLoop.frameTime);
        else if (words[0] == "key") Input.keyDown = Enum.Parse<KeyCode>(arg);
        else if (words[0] == "touch" && Game != null)
        {
            if (!Touch(arg)) return "nothing tagged " + arg + " is left in the level\n";
        }
        else if (!Click(words[0], arg)) return "no such command: " + line + "\n";
        for (int i = 0; i < frames; i++) Frame();
        return Show();
    }

    bool Click(string methodName, string arg)
    {
        MethodInfo method = Script.GetType().GetMethod(methodName, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
        // The app store calls InappReward after a purchase, and there is no store here.
        if (method == null || method.Name == "InappReward") return false;
        ParameterInfo[] parameters = method.GetParameters();
        if (parameters.Length != (arg == null ? 0 : 1)) return false;
        object[] args = arg == null ? null : new[] { Convert.ChangeType(arg, parameters[0].ParameterType, CultureInfo.InvariantCulture) };
        method.Invoke(Script, args);
        return true;
    }

    // The physics engine's report of the bike's body touching the next active object so tagged.
    bool Touch(string tag)
    {
        Transform level = Game.LevelsToEnable.transform.Cast<Transform>().FirstOrDefault(t => t.gameObject.activeSelf);
        Transform thing = level?.Cast<Transform>().FirstOrDefault(t => t.tag == tag && t.gameObject.activeSelf);
        if (thing == null) return false;
        GameObject.FindGameObjectWithTag("OurPlayer").SendMessage("OnTriggerEnter", thing.GetComponent<Collider>());
        return true;
    }

    /// <summary>What the player sees now, and what the stand-ins recorded since the last look.</summary>
    public string Show()
    {
        StringBuilder s = new StringBuilder();
        s.AppendLine("scene " + Application.loadedLevel + " " + Levels[Application.loadedLevel]
            + ": time " + Time.timeScale + ", volume " + AudioListener.volume + (AudioListener.pause ? ", sound paused" : ""));
        List<string> shown = new List<string>(), texts = new List<string>();
        foreach (FieldInfo field in Script.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            object value = field.GetValue(Script);
            Array items = value as Array ?? new[] { value };
            for (int i = 0; i < items.Length; i++)
            {
                string name = field.Name + (value is Array ? "[" + i + "]" : "");
                if (items.GetValue(i) is GameObject go && go.activeInHierarchy) shown.Add(name);
                if (items.GetValue(i) is Text text && text.gameObject.activeInHierarchy && text.text != "") texts.Add(name + " \"" + text.text + "\"");
            }
        }
        s.AppendLine("shown: " + string.Join(", ", shown));
        s.AppendLine("texts: " + string.Join(", ", texts));
        if (Menu != null && Menu.LevelSelctionPanel.activeSelf) s.AppendLine("open levels (stars): " + OpenLevels());
        if (Application.openedURL != null) s.AppendLine("opened " + Application.openedURL);
        if (SocialNetworks.shared != null) s.AppendLine("shared " + SocialNetworks.shared);
        if (Advertisement.shown != null) s.AppendLine("video " + Advertisement.shown);
        foreach (string ad in AdsManager.Instance.asked) s.AppendLine("ads " + ad);
        if (Application.hasQuit) s.AppendLine("quit");
        Application.openedURL = SocialNetworks.shared = Advertisement.shown = null;
        AdsManager.Instance.asked.Clear();
        return s.ToString();
    }

    string OpenLevels()
    {
        List<string> open = new List<string>();
        for (int level = 0; level < 30; level++)
        {
            Transform button = Menu.LevelChildSelctionPanel[level / 5].transform.GetChild(level % 5);
            if (!button.GetComponent<Button>().interactable) continue;
            int stars = button.Cast<Transform>().Count(t => t.gameObject.activeSelf && t.GetComponent<Image>().sprite == Menu.LevelStarSprite[1]);
            open.Add((level + 1) + " (" + stars + ")");
        }
        return string.Join(", ", open);
    }
}
