// The host's copy of the two scenes, built in code with only the objects that the scripts' fields
// and GetChild calls reach. Art is left blank: materials and sprites are named placeholders.
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// The GameObject constructor adds the object to the player loop's list. Each child is appended
    /// to its parent's list, so GetChild(i) returns the i-th object made under that parent.
    /// </summary>
    static GameObject Make(string name, GameObject parent, bool active = true)
    {
        GameObject go = new GameObject(name);
        if (parent != null) go.transform.parent = parent.transform;
        go.SetActive(active);
        return go;
    }

    /// <summary>
    /// The objects are named name0 up to name(count-1). Unlike Make, they start inactive unless
    /// active is passed.
    /// </summary>
    static GameObject[] MakeMany(string name, int count, GameObject parent, bool active = false)
    {
        GameObject[] all = new GameObject[count];
        for (int i = 0; i < count; i++) all[i] = Make(name + i, parent, active);
        return all;
    }

    /// <summary>
    /// The Text takes the object's name through AddComponent and starts empty, and Host.Show leaves
    /// empty texts out.
    /// </summary>
    static Text MakeText(string name, GameObject parent, bool active = true)
    {
        return Make(name, parent, active).AddComponent<Text>();
    }

    /// <summary>
    /// The Collider is what the bike's BodyTrigger receives when Host.Touch picks this object. x is
    /// the position that a checkpoint saves into GamePlayDesign.CheckPoints.
    /// </summary>
    static GameObject Tagged(string tag, GameObject parent, float x)
    {
        GameObject go = Make(tag, parent);
        go.tag = tag;
        go.transform.position = new Vector3(x, 0, 0);
        go.AddComponent<Collider>();
        return go;
    }

    /// <summary>Build level 1, the menu.</summary>
    public static MainMenu Menu()
    {
        MainMenu m = new GameObject("MainMenu").AddComponent<MainMenu>();
        GameObject ui = m.gameObject;
        // Index 0 is the unlit star and index 1 the lit one. Host.OpenLevels counts a star only
        // when its sprite is LevelStarSprite[1], so every level starts with none.
        m.LevelStarSprite = new[] { new Sprite { name = "starOff" }, new Sprite { name = "starOn" } };
        m.MusicOnOffSprite = new[] { new Sprite { name = "musicOn" }, new Sprite { name = "musicOff" } };
        m.temp = new[] { "Hint 1", "Hint 2", "Hint 3" };

        m.NewGamePanel = Make("NewGamePanel", ui);
        // There are eleven title children, all shown except index 10, and the four menu texts hang
        // under child 0.
        GameObject[] title = MakeMany("TitleChild", 11, m.NewGamePanel, true);
        title[10].SetActive(false);
        m.coinsText = MakeText("coinsText", title[0]);
        m.LivesText = MakeText("LivesText", title[0]);
        m.menuText = MakeText("menuText", title[0]);
        m.hintsText = MakeText("hintsText", title[0]);

        m.LevelSelctionPanel = Make("LevelSelctionPanel", ui, false);
        // The 30 buttons go on six pages of five. Level L (0-based) goes on page L / 5 as child L
        // % 5, the same lookup Host.OpenLevels makes, so level 12 is LevelButton13, child 2 of
        // page 2.
        m.LevelChildSelctionPanel = MakeMany("LevelPage", 6, m.LevelSelctionPanel);
        m.LevelChildSelctionPanel[0].SetActive(true);
        for (int level = 0; level < 30; level++)
        {
            GameObject button = Make("LevelButton" + (level + 1), m.LevelChildSelctionPanel[level / 5]);
            button.AddComponent<Button>().interactable = false;
            foreach (GameObject star in MakeMany("Star", 3, button, true))
                star.AddComponent<Image>().sprite = m.LevelStarSprite[0];
        }

        m.garagePanel = Make("garagePanel", ui, false);
        m.prices = MakeMany("price", 3, m.garagePanel);
        m.selectBike = Make("selectBike", m.garagePanel);
        m.storeCoins = MakeText("storeCoins", m.garagePanel);

        m.StoreUpgradePanel = Make("StoreUpgradePanel", ui, false);
        // All six store children are shown. Child 0 holds four hidden bike pictures, and child 4
        // has a Button and a price text.
        GameObject[] store = MakeMany("StoreChild", 6, m.StoreUpgradePanel, true);
        MakeMany("BikePicture", 4, store[0]);
        store[4].AddComponent<Button>();
        MakeText("price", store[4]);

        m.morePanel = Make("morePanel", ui, false);
        m.unlockLevelPanel = Make("unlockLevelPanel", ui, false);
        m.offersPanel = Make("offersPanel", ui, false);
        m.offerPanelCoin = MakeText("offerPanelCoin", m.offersPanel);
        m.QuitPanel = Make("QuitPanel", ui, false);
        m.videoErrorPanel = Make("videoErrorPanel", ui, false);
        m.settingPanel = Make("settingPanel", ui, false);
        m.musicButton = MakeMany("musicButton", 2, m.settingPanel);
        m.ControlImage = MakeMany("ControlImage", 2, m.settingPanel);
        m.Handle = Make("Handle", m.settingPanel).AddComponent<Button>();
        m.Gravity = Make("Gravity", m.settingPanel).AddComponent<Button>();
        m.ControlObj = Make("ControlObj", m.settingPanel);
        m.ad1 = Make("ad1", ui);
        m.LoadingPanel = Make("LoadingPanel", ui, false);
        m.backText = MakeText("backText", ui);

        m.MCamera = Make("MCamera", null);
        m.BikePaltform = Make("BikePaltform", null);
        m.Bikes = MakeMany("Bike", 4, m.BikePaltform);
        return m;
    }

    /// <summary>Build level 2, the gameplay scene.</summary>
    public static GamePlayDesign GamePlay()
    {
        GamePlayDesign g = new GameObject("GamePlay").AddComponent<GamePlayDesign>();
        GameObject ui = g.gameObject;
        g.skyBox = new Material { name = "skyBox" };
        g.SignalLightGreen = new Material { name = "SignalLightGreen" };

        // Only camera 0 starts active, and the tests expect changeCamera to step through 1, 2 and
        // 0.
        g.cameras = MakeMany("Camera", 3, null);
        g.cameras[0].SetActive(true);
        g.floors = MakeMany("Floor", 3, null);

        g.LevelsToEnable = Make("LevelsToEnable", null);
        for (int i = 1; i <= 30; i++)
        {
            // Each of the thirty hidden levels holds six children in this order, at x 20, 60, 100,
            // 140, 200 and 0. Host.Touch takes the first active match and BodyTrigger hides a
            // collected star, so three star touches reach x 20, then 60, then 140.
            GameObject level = Make("Level" + i, g.LevelsToEnable, false);
            Tagged("Star", level, 20);
            Tagged("Star", level, 60);
            Tagged("CheckPoint", level, 100);
            Tagged("Star", level, 140);
            Tagged("Finish", level, 200);
            Tagged("Ground", level, 0);
        }

        g.BikesToEnable = Make("BikesToEnable", null);
        // The four bikes start hidden and all carry the OurPlayer tag. FindGameObjectWithTag
        // returns the first active one, so a contact goes to whichever bike is enabled.
        GameObject[] bikes = MakeMany("PlayerBike", 4, g.BikesToEnable);
        GameObject[] models = new GameObject[8];
        for (int i = 0; i < 4; i++)
        {
            bikes[i].tag = "OurPlayer";
            bikes[i].AddComponent<Motorcycle_Controller>();
            bikes[i].AddComponent<BodyTrigger>();
            // The models are stored in pairs, the intact bike at 2i and its hidden wreck at 2i +
            // 1, and are handed out below in bike order.
            models[2 * i] = Make("bike", bikes[i]);
            models[2 * i + 1] = Make("wreck", bikes[i], false);
        }
        g.original = models[0]; g.fake = models[1];
        g.jokerOriginal = models[2]; g.jokerFake = models[3];
        g.superOriginal = models[4]; g.superFake = models[5];
        g.batmanOrignal = models[6]; g.batmanFake = models[7];

        g.FSignal = Make("FSignal", null);
        // The red material is kept in no field, and the countdown test checks that
        // SignalLightGreen replaces it.
        g.FSignal.AddComponent<Renderer>().material = new Material { name = "SignalLightRed" };
        g.TimerText = MakeText("TimerText", ui);
        g.HUD = Make("HUD", ui, false);
        g.myLife = MakeText("myLife", g.HUD);
        // GameTimerText sits under its own hidden GameTimer inside the hidden HUD, so Host.Show
        // lists it only once both are active.
        g.GameTimerText = MakeText("GameTimerText", Make("GameTimer", g.HUD, false));

        g.continuePanel = Make("continuePanel", ui, false);
        g.isContinue = Make("isContinue", g.continuePanel);
        g.LevelFailPanel = Make("LevelFailPanel", ui, false);
        // The fail panel has eight children, all shown except index 7, the popup that rewardFail
        // opens. Children 0 to 2 form ContAndrewardVideoButton, and child 3 holds the second lives
        // text.
        GameObject[] fail = MakeMany("FailChild", 8, g.LevelFailPanel, true);
        fail[7].SetActive(false);
        g.ContAndrewardVideoButton = new[] { fail[0], fail[1], fail[2] };
        g.lives = new[] { MakeText("lives", g.HUD), MakeText("livesX", fail[3]) };

        g.LevelCompletePanel = Make("LevelCompletePanel", ui, false);
        g.LevelCompleteScore = MakeText("LevelCompleteScore", g.LevelCompletePanel);
        g.BFScore = MakeText("BFScore", g.LevelCompletePanel);
        g.FFScore = MakeText("FFScore", g.LevelCompletePanel);
        g.coinsScore = MakeText("coinsScore", g.LevelCompletePanel);
        g.timeScore = MakeText("timeScore", g.LevelCompletePanel);
        g.totalScore = MakeText("totalScore", g.LevelCompletePanel);
        g.LevelPausePanel = Make("LevelPausePanel", ui, false);
        g.videoErrorPanel = Make("videoErrorPanel", ui, false);
        return g;
    }
}
