using UnityEngine;
using UnityEngine.Advertisements;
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
}
