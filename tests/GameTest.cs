using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The scripts share statics and PlayerPrefs, so each test starts from what a new run of the game
/// would have, and the tests run one at a time.
/// </summary>
public abstract class GameTest
{
    protected GameTest()
    {
        PlayerPrefs.DeleteAll();
        GamePlayDesign.lvlFailBack = false;
        GamePlayDesign.isLevelComplete = false;
        Advertisement.ready = true;
        Advertisement.result = ShowResult.Finished;
        AdsManager.Instance.asked.Clear();
        Time.timeScale = 1;
        AudioListener.volume = 1;
        Application.hasQuit = false;
    }

    /// <summary>From the menu: choose the level, step the garage to the bike, and ride.</summary>
    protected static Host Ride(int level, int bike = 0)
    {
        Host host = new Host();
        host.Run("LevelSelection " + level);
        for (int i = 0; i < bike; i++)
            host.Run("MainMenuButtons nextB");
        host.Run("MainMenuButtons select");
        return host;
    }

    protected static int Pref(string key) { return PlayerPrefs.GetInt(key); }

    protected static int[] Active(GameObject[] all) { return Enumerable.Range(0, all.Length).Where(i => all[i].activeSelf).ToArray(); }

    protected static GameObject Bike() { return GameObject.FindGameObjectWithTag("OurPlayer"); }

    protected static bool Open(Host host, int level)
    {
        return host.Menu.LevelChildSelctionPanel[level / 5].transform.GetChild(level % 5).GetComponent<Button>().interactable;
    }

    /// <summary>The line of the host's output that starts so, or null.</summary>
    protected static string Line(string output, string start) { return output.Split('\n').FirstOrDefault(l => l.StartsWith(start)); }
}
