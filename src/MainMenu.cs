/*
 * Runs the main menu scene. Start reads saved progress, coins, lives, control mode and music
 * choice from PlayerPrefs and sets up the panels, level buttons and garage to match. Screens
 * change by turning one panel GameObject on and another off, driven by UI button handlers, the
 * Escape key in Update and BackPressOperations. levelsUnlock enables level buttons up to the saved
 * "levels" value and fills in earned stars, and function picks which five-level page to show. The
 * garage steps bikeIndex through Bikes, buys bikes with coins, and on "select" stores the choice
 * in statics and loads the next scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;
using UnityEngine.Advertisements;
using UnityEngine.UI;

public class MainMenu : MonoBehaviour
{
    /// <summary>
    /// Static, so the chosen level is still there after this scene is replaced. Only LevelSelection
    /// sets it.
    /// </summary>
    public static int CurrentLevel = 1;
    /// <summary>
    /// Start resets this to false each time the menu loads.
    /// </summary>
    public static bool isLifeUsed;
    /// <summary>
    /// Screens that the handlers below show and hide in pairs. Which one is active decides what
    /// Escape and the back button do.
    /// </summary>
    public GameObject NewGamePanel, LevelSelctionPanel,
        garagePanel, morePanel, unlockLevelPanel,
        offersPanel, QuitPanel, videoErrorPanel,
        MCamera, BikePaltform, settingPanel, ad1, LoadingPanel;
    /// <summary>
    /// LevelChildSelctionPanel holds six pages. Each page has five level buttons, and each button
    /// has three star Images as children 0 to 2. prices[0..2] are the price tags for bikes 1 to 3.
    /// musicButton[0] shows while music is on and [1] while it is off.
    /// </summary>
    public GameObject[] LevelChildSelctionPanel, prices, musicButton;
    public Text hintsText;
    bool b1, b2, b3;
    public GameObject StoreUpgradePanel, selectBike;
    public static bool isrewardCoins;
    /// <summary>
    /// When true, the next levelsUnlock call adds one to the saved "levels" value and then clears
    /// the flag.
    /// </summary>
    public bool isFromVideo;
    /// <summary>
    /// Mirrors the "music" pref, where 0 means on. A missing pref reads as 0, so music starts on.
    /// </summary>
    bool isMusic;
    public Sprite[] MusicOnOffSprite;
    bool isGarage;
    /// <summary>
    /// Index 1 is the sprite for an earned star. Sprites are only ever set to it, never reset.
    /// </summary>
    public Sprite[] LevelStarSprite;
    /// <summary>
    /// Currentlives is the bike's base count (2 for bike 0, 4 for bike 1, 8 otherwise) plus
    /// ReusableLives, the saved "lives" pref.
    /// </summary>
    public static int CurrentBike, Currentlives, ReusableLives;
    /// <summary>
    /// Hint strings that the hints coroutine draws from at random.
    /// </summary>
    public string[] temp;
    /// <summary>
    /// Garage selection. nextB and previous wrap it within 0 to Bikes.Length - 1, and it starts at
    /// 0, matching Bikes[0] being shown in Start.
    /// </summary>
    int bikeIndex;
    public GameObject[] Bikes;
    /// <summary>
    /// True exactly when the Handle button is interactable, which means the "control" pref is the
    /// string "true".
    /// </summary>
    public static bool isAcceleormeter;

    #region Store Controls
    public Text storeCoins;
    public Button Handle, Gravity;
    /// <summary>
    /// ControlImage[1] shows when the "true" control mode is active and ControlImage[0] shows
    /// otherwise.
    /// </summary>
    public GameObject[] ControlImage;
    public GameObject ControlObj;
    bool isControl;
    #endregion

    #region Offers screen
    public Text offerPanelCoin;
    #endregion

    #region Necessary
    public Text backText, coinsText, LivesText, menuText;
    #endregion
    #region Start method
    /// <summary>
    /// Order matters here. Prefs are read and the UI is synced first, levelsUnlock enables buttons,
    /// and only then may function pick a page when returning from a level.
    /// </summary>
    void Start()
    {
        isLifeUsed = false;
        // Keeps the device screen from dimming while the menu is open.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        // Defaults to 0 when no lives have been saved.
        ReusableLives = PlayerPrefs.GetInt("lives", 0);
        LivesText.text = ReusableLives + " Lives";
        // Clears star and checkpoint state shared with GamePlayDesign and BodyTrigger, so the next
        // run starts from none.
        GamePlayDesign.isStar[0] = false; GamePlayDesign.isStar[1] = false; GamePlayDesign.isStar[2] = false;
        isrewardCoins = false;
        coinsText.text = PlayerPrefs.GetInt("coins").ToString();
        BodyTrigger.Star = 0;
        isGarage = false;
        GamePlayDesign.isCheckPointCollected = false;
        // Hides every bike model and then shows only Bikes[0], so the garage opens on the bike at
        // index 0.
        foreach (GameObject go in Bikes)
            go.SetActive(false);
        StoreUpgradePanel.transform.GetChild(0).GetChild(0).gameObject.SetActive(true);
        Bikes[0].SetActive(true);

        // A missing "control" pref reads as an empty string. That leaves Handle off, Gravity on
        // and isAcceleormeter false.
        Handle.interactable = PlayerPrefs.GetString("control") == "true";
        Gravity.interactable = PlayerPrefs.GetString("control") != "true";
        isControl = Handle.interactable;
        if (!Handle.interactable)
        {
            ControlImage[0].SetActive(true);
            ControlImage[1].SetActive(false);
            isAcceleormeter = false;
        }
        else
        {
            ControlImage[0].SetActive(false);
            ControlImage[1].SetActive(true);
            isAcceleormeter = true;
        }
        // 0 or missing means music on. Any other value pauses all audio through
        // AudioListener.pause.
        if (PlayerPrefs.GetInt("music") == 0)
        {
            isMusic = true;
            musicButton[0].SetActive(true);
            musicButton[1].SetActive(false);
            AudioListener.pause = false;
        }
        else
        {
            isMusic = false;
            musicButton[1].SetActive(true);
            musicButton[0].SetActive(false);
            AudioListener.pause = true;
        }
        levelsUnlock();
        // GamePlayDesign sets these flags when a level is failed or completed. Either one opens
        // level selection directly, at the page that holds the saved progress.
        if (GamePlayDesign.lvlFailBack)
        {
            NewGamePanel.SetActive(false);
            LevelSelctionPanel.SetActive(true);
            function();

        }
        if (GamePlayDesign.isLevelComplete)
        {
            NewGamePanel.SetActive(false);
            LevelSelctionPanel.SetActive(true);
            function();
        }
        // Rotates the hint text for as long as this component's GameObject stays active.
        StartCoroutine(hints());
        // Shows the banner unless the "Removeads" pref is nonzero.
        if (PlayerPrefs.GetInt("Removeads", 0) == 0)
        {
            AdsManager.Instance.showBanner();
        }


    }
    /// <summary>
    /// Shows the single page that holds the saved "levels" value, which is that value divided by 5.
    /// For example, 12 falls in 10 to 14, so only page 2 is shown. A value of 30 or more matches no
    /// branch, and the pages keep whatever active state they had.
    /// </summary>
    public void function()
    {
        if (PlayerPrefs.GetInt("levels") < 5)
        {
            LevelChildSelctionPanel[0].SetActive(true);
            LevelChildSelctionPanel[1].SetActive(false);
            LevelChildSelctionPanel[2].SetActive(false);
            LevelChildSelctionPanel[3].SetActive(false);
            LevelChildSelctionPanel[4].SetActive(false);
            LevelChildSelctionPanel[5].SetActive(false);

        }
        else if (PlayerPrefs.GetInt("levels") >= 5 && PlayerPrefs.GetInt("levels") < 10)
        {
            LevelChildSelctionPanel[0].SetActive(false);
            LevelChildSelctionPanel[1].SetActive(true);
            LevelChildSelctionPanel[2].SetActive(false);
            LevelChildSelctionPanel[3].SetActive(false);
            LevelChildSelctionPanel[4].SetActive(false);
            LevelChildSelctionPanel[5].SetActive(false);
        }
        else if (PlayerPrefs.GetInt("levels") >= 10 && PlayerPrefs.GetInt("levels") < 15)
        {
            LevelChildSelctionPanel[0].SetActive(false);
            LevelChildSelctionPanel[1].SetActive(false);
            LevelChildSelctionPanel[2].SetActive(true);
            LevelChildSelctionPanel[3].SetActive(false);
            LevelChildSelctionPanel[4].SetActive(false);
            LevelChildSelctionPanel[5].SetActive(false);
        }
        else if (PlayerPrefs.GetInt("levels") >= 15 && PlayerPrefs.GetInt("levels") < 20)
        {
            LevelChildSelctionPanel[0].SetActive(false);
            LevelChildSelctionPanel[1].SetActive(false);
            LevelChildSelctionPanel[2].SetActive(false);
            LevelChildSelctionPanel[3].SetActive(true);
            LevelChildSelctionPanel[4].SetActive(false);
            LevelChildSelctionPanel[5].SetActive(false);
        }
        else if (PlayerPrefs.GetInt("levels") >= 20 && PlayerPrefs.GetInt("levels") < 25)
        {
            LevelChildSelctionPanel[0].SetActive(false);
            LevelChildSelctionPanel[1].SetActive(false);
            LevelChildSelctionPanel[2].SetActive(false);
            LevelChildSelctionPanel[3].SetActive(false);
            LevelChildSelctionPanel[4].SetActive(true);
            LevelChildSelctionPanel[5].SetActive(false);
        }
        else if (PlayerPrefs.GetInt("levels") >= 25 && PlayerPrefs.GetInt("levels") < 30)
        {
            LevelChildSelctionPanel[0].SetActive(false);
            LevelChildSelctionPanel[1].SetActive(false);
            LevelChildSelctionPanel[2].SetActive(false);
            LevelChildSelctionPanel[3].SetActive(false);
            LevelChildSelctionPanel[4].SetActive(false);
            LevelChildSelctionPanel[5].SetActive(true);
        }
    }
    /// <summary>
    /// Enables buttons from level 0 up to and including the saved "levels" value, then hides the
    /// stars on every button left disabled. For example, levels = 7 enables all five buttons on
    /// page 0 and buttons 0 to 2 on page 1.
    /// </summary>
    public void levelsUnlock()
    {
        if (isFromVideo)
        {
            // Adds the level before the loop, so the level unlocked by a video shows as enabled in
            // this same pass.
            PlayerPrefs.SetInt("levels", PlayerPrefs.GetInt("levels") + 1);
            isFromVideo = false;
        }

        // The "star" + i pref is the best star count for level i. A value of 2 sets star children
        // 0 and 1 to the earned sprite and leaves child 2 unchanged.
        for (int i = 0; i <= PlayerPrefs.GetInt("levels"); i++)
        {
            if (i < 5)
            {
                LevelChildSelctionPanel[0].transform.GetChild(i).GetComponent<Button>().interactable = true;
                if (PlayerPrefs.GetInt("star" + i) >= 1)
                {
                    LevelChildSelctionPanel[0].transform.GetChild(i).GetChild(0).GetComponent<Image>().sprite = LevelStarSprite[1];
                }
                if (PlayerPrefs.GetInt("star" + i) >= 2)
                {
                    LevelChildSelctionPanel[0].transform.GetChild(i).GetChild(1).GetComponent<Image>().sprite = LevelStarSprite[1];
                }
                if (PlayerPrefs.GetInt("star" + i) >= 3)
                {
                    LevelChildSelctionPanel[0].transform.GetChild(i).GetChild(2).GetComponent<Image>().sprite = LevelStarSprite[1];
                }

            }
            else if (i >= 5 && i < 10)
            {
                LevelChildSelctionPanel[1].transform.GetChild(i - 5).GetComponent<Button>().interactable = true;
                if (PlayerPrefs.GetInt("star" + i) >= 1)
                {
                    LevelChildSelctionPanel[1].transform.GetChild(i - 5).GetChild(0).GetComponent<Image>().sprite = LevelStarSprite[1];
                }
                if (PlayerPrefs.GetInt("star" + i) >= 2)
                {
                    LevelChildSelctionPanel[1].transform.GetChild(i - 5).GetChild(1).GetComponent<Image>().sprite = LevelStarSprite[1];
                }
                if (PlayerPrefs.GetInt("star" + i) >= 3)
                {
                    LevelChildSelctionPanel[1].transform.GetChild(i - 5).GetChild(2).GetComponent<Image>().sprite = LevelStarSprite[1];
                }
            }
            else if (i >= 10 && i < 15)
            {
                LevelChildSelctionPanel[2].transform.GetChild(i - 10).GetComponent<Button>().interactable = true;
                if (PlayerPrefs.GetInt("star" + i) >= 1)
                {
                    LevelChildSelctionPanel[2].transform.GetChild(i - 10).GetChild(0).GetComponent<Image>().sprite = LevelStarSprite[1];
                }
                if (PlayerPrefs.GetInt("star" + i) >= 2)
                {
                    LevelChildSelctionPanel[2].transform.GetChild(i - 10).GetChild(1).GetComponent<Image>().sprite = LevelStarSprite[1];
                }
                if (PlayerPrefs.GetInt("star" + i) >= 3)
                {
                    LevelChildSelctionPanel[2].transform.GetChild(i - 10).GetChild(2).GetComponent<Image>().sprite = LevelStarSprite[1];
                }
            }
            else if (i >= 15 && i < 20)
            {
                LevelChildSelctionPanel[3].transform.GetChild(i - 15).GetComponent<Button>().interactable = true;
                if (PlayerPrefs.GetInt("star" + i) >= 1)
                {
                    LevelChildSelctionPanel[3].transform.GetChild(i - 15).GetChild(0).GetComponent<Image>().sprite = LevelStarSprite[1];
                }
                if (PlayerPrefs.GetInt("star" + i) >= 2)
                {
                    LevelChildSelctionPanel[3].transform.GetChild(i - 15).GetChild(1).GetComponent<Image>().sprite = LevelStarSprite[1];
                }
                if (PlayerPrefs.GetInt("star" + i) >= 3)
                {
                    LevelChildSelctionPanel[3].transform.GetChild(i - 15).GetChild(2).GetComponent<Image>().sprite = LevelStarSprite[1];
                }
            }
            else if (i >= 20 && i < 25)
            {
                LevelChildSelctionPanel[4].transform.GetChild(i - 20).GetComponent<Button>().interactable = true;
                if (PlayerPrefs.GetInt("star" + i) >= 1)
                {
                    LevelChildSelctionPanel[4].transform.GetChild(i - 20).GetChild(0).GetComponent<Image>().sprite = LevelStarSprite[1];
                }
                if (PlayerPrefs.GetInt("star" + i) >= 2)
                {
                    LevelChildSelctionPanel[4].transform.GetChild(i - 20).GetChild(1).GetComponent<Image>().sprite = LevelStarSprite[1];
                }
                if (PlayerPrefs.GetInt("star" + i) >= 3)
                {
                    LevelChildSelctionPanel[4].transform.GetChild(i - 20).GetChild(2).GetComponent<Image>().sprite = LevelStarSprite[1];
                }
            }
            else if (i >= 25 && i < 30)
            {
                LevelChildSelctionPanel[5].transform.GetChild(i - 25).GetComponent<Button>().interactable = true;
                if (PlayerPrefs.GetInt("star" + i) >= 1)
                {
                    LevelChildSelctionPanel[5].transform.GetChild(i - 25).GetChild(0).GetComponent<Image>().sprite = LevelStarSprite[1];
                }
                if (PlayerPrefs.GetInt("star" + i) >= 2)
                {
                    LevelChildSelctionPanel[5].transform.GetChild(i - 25).GetChild(1).GetComponent<Image>().sprite = LevelStarSprite[1];
                }
                if (PlayerPrefs.GetInt("star" + i) >= 3)
                {
                    LevelChildSelctionPanel[5].transform.GetChild(i - 25).GetChild(2).GetComponent<Image>().sprite = LevelStarSprite[1];
                }
            }
        }
        // Any button the loop did not enable has all three of its star icons hidden, page by page.
        for (int i = 0; i < 5; i++)
        {
            if (LevelChildSelctionPanel[0].transform.GetChild(i).GetComponent<Button>().interactable == false)
            {
                LevelChildSelctionPanel[0].transform.GetChild(i).GetChild(0).gameObject.SetActive(false);
                LevelChildSelctionPanel[0].transform.GetChild(i).GetChild(1).gameObject.SetActive(false);
                LevelChildSelctionPanel[0].transform.GetChild(i).GetChild(2).gameObject.SetActive(false);
            }
        }
        for (int i = 0; i < 5; i++)
        {
            if (LevelChildSelctionPanel[1].transform.GetChild(i).GetComponent<Button>().interactable == false)
            {
                LevelChildSelctionPanel[1].transform.GetChild(i).GetChild(0).gameObject.SetActive(false);
                LevelChildSelctionPanel[1].transform.GetChild(i).GetChild(1).gameObject.SetActive(false);
                LevelChildSelctionPanel[1].transform.GetChild(i).GetChild(2).gameObject.SetActive(false);
            }
        }
        for (int i = 0; i < 5; i++)
        {
            if (LevelChildSelctionPanel[2].transform.GetChild(i).GetComponent<Button>().interactable == false)
            {
                LevelChildSelctionPanel[2].transform.GetChild(i).GetChild(0).gameObject.SetActive(false);
                LevelChildSelctionPanel[2].transform.GetChild(i).GetChild(1).gameObject.SetActive(false);
                LevelChildSelctionPanel[2].transform.GetChild(i).GetChild(2).gameObject.SetActive(false);
            }
        }
        for (int i = 0; i < 5; i++)
        {
            if (LevelChildSelctionPanel[3].transform.GetChild(i).GetComponent<Button>().interactable == false)
            {
                LevelChildSelctionPanel[3].transform.GetChild(i).GetChild(0).gameObject.SetActive(false);
                LevelChildSelctionPanel[3].transform.GetChild(i).GetChild(1).gameObject.SetActive(false);
                LevelChildSelctionPanel[3].transform.GetChild(i).GetChild(2).gameObject.SetActive(false);
            }
        }
        for (int i = 0; i < 5; i++)
        {
            if (LevelChildSelctionPanel[4].transform.GetChild(i).GetComponent<Button>().interactable == false)
            {
                LevelChildSelctionPanel[4].transform.GetChild(i).GetChild(0).gameObject.SetActive(false);
                LevelChildSelctionPanel[4].transform.GetChild(i).GetChild(1).gameObject.SetActive(false);
                LevelChildSelctionPanel[4].transform.GetChild(i).GetChild(2).gameObject.SetActive(false);
            }
        }
        for (int i = 0; i < 5; i++)
        {
            if (LevelChildSelctionPanel[5].transform.GetChild(i).GetComponent<Button>().interactable == false)
            {
                LevelChildSelctionPanel[5].transform.GetChild(i).GetChild(0).gameObject.SetActive(false);
                LevelChildSelctionPanel[5].transform.GetChild(i).GetChild(1).gameObject.SetActive(false);
                LevelChildSelctionPanel[5].transform.GetChild(i).GetChild(2).gameObject.SetActive(false);
            }
        }
    }
    #endregion
    /// <summary>
    /// Escape acts on the first active panel in this order, so the order decides where Escape leads
    /// when more than one panel is on.
    /// </summary>
    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // From the main menu, Escape opens the quit panel and mutes output by setting volume
            // to 0. It also shows an ad unless ads were removed.
            if (NewGamePanel.activeSelf)
            {
                NewGamePanel.SetActive(false);
                QuitPanel.SetActive(true);
                AudioListener.volume = 0;
                if (PlayerPrefs.GetInt("Removeads", 0) == 0)
                {
                    AdsManager.Instance.showHeyzapUnityApplovin();
                }
            }
            else if (garagePanel.activeSelf)
            {
                garagePanel.SetActive(false);
                LevelSelctionPanel.SetActive(true);
            }
            else if (LevelSelctionPanel.activeSelf)
            {
                LevelSelctionPanel.SetActive(false);
                NewGamePanel.SetActive(true);
            }
            else if (unlockLevelPanel.activeSelf)
            {
                unlockLevelPanel.SetActive(false);
                LevelSelctionPanel.SetActive(true);
            }
            else if (offersPanel.activeSelf)
            {
                offersPanel.SetActive(false);
                NewGamePanel.SetActive(true);
            }
            else if (QuitPanel.activeSelf)
            {
                QuitPanel.SetActive(false);
                NewGamePanel.SetActive(true);
                if (PlayerPrefs.GetInt("music") == 0)
                {
                    AudioListener.volume = 1;
                }
                else
                {
                    AudioListener.volume = 1;
                }
            }
        }
        // Turns the bike platform 0.75 degrees around Y every frame, so the speed depends on frame
        // rate: 45 degrees per second at 60 fps.
        BikePaltform.transform.eulerAngles += new Vector3(0, +0.75f, 0);
        // The coin labels are refreshed from the pref every frame, so purchases and rewards show
        // up without any other update call.
        storeCoins.text = PlayerPrefs.GetInt("coins").ToString();
        offerPanelCoin.text = PlayerPrefs.GetInt("coins").ToString();
        menuText.text = PlayerPrefs.GetInt("coins").ToString();
    }
    public void backFromStore()
    {
        LevelSelctionPanel.SetActive(true);
        garagePanel.SetActive(false);
    }
    public void backFromLevels()
    {
        NewGamePanel.SetActive(true);
        LevelSelctionPanel.SetActive(false);
    }

    public void unLockLevels()
    {
        unlockLevelPanel.SetActive(true);
        LevelSelctionPanel.SetActive(false);
    }
    /// <summary>
    /// Calls function again so the returning page matches the current saved progress.
    /// </summary>
    public void backFromUnlockLevels()
    {
        LevelSelctionPanel.SetActive(true);
        unlockLevelPanel.SetActive(false);
        function();
    }

    public void backFromOffers()
    {
        NewGamePanel.SetActive(true);
        offersPanel.SetActive(false);
    }
    public void offers()
    {
        garagePanel.SetActive(false);
        offersPanel.SetActive(true);
        NewGamePanel.SetActive(false);
    }
    #region Main Menu Buttons
    /// <summary>
    /// Dispatch for UI buttons by name. isGarage is cleared on every call and set again only by the
    /// garage branches. A name that matches no branch does nothing.
    /// </summary>
    public void MainMenuButtons(string ButtonName)
    {
        isGarage = false;
        if (ButtonName == "career")
        {
            NewGamePanel.SetActive(false);
            LevelSelctionPanel.SetActive(true);
            function();
            backText.text = "LEVLES";
        }
        else if (ButtonName == "garage")
        {
            isGarage = true;
            NewGamePanel.SetActive(false);
            garagePanel.SetActive(true);
            backText.text = "GARAGE";
        }
        else if (ButtonName == "setting")
        {
            NewGamePanel.SetActive(false);
            settingPanel.SetActive(true);
            backText.text = "Setting";
        }



        else if (ButtonName == "music")
        {
            // Toggles the music state and saves 0 for on or 1 for off, which Start reads on the
            // next load.
            isMusic = !isMusic;
            if (isMusic)
            {
                PlayerPrefs.SetInt("music", 0);
                musicButton[0].SetActive(true);
                musicButton[1].SetActive(false);
                AudioListener.pause = false;
            }
            else
            {
                PlayerPrefs.SetInt("music", 1);
                musicButton[1].SetActive(true);
                musicButton[0].SetActive(false);
                AudioListener.pause = true;

            }
        }
        else if (ButtonName == "Lback")
        {
            // Moves forward one level page. When page 5 is showing, no branch matches and the page
            // stays.
            if (LevelChildSelctionPanel[0].activeSelf == true)
            {
                LevelChildSelctionPanel[0].SetActive(false);
                LevelChildSelctionPanel[1].SetActive(true);
            }
            else if (LevelChildSelctionPanel[1].activeSelf == true)
            {
                LevelChildSelctionPanel[2].SetActive(true);
                LevelChildSelctionPanel[1].SetActive(false);
            }
            else if (LevelChildSelctionPanel[2].activeSelf == true)
            {
                LevelChildSelctionPanel[3].SetActive(true);
                LevelChildSelctionPanel[2].SetActive(false);
            }
            else if (LevelChildSelctionPanel[3].activeSelf == true)
            {
                LevelChildSelctionPanel[4].SetActive(true);
                LevelChildSelctionPanel[3].SetActive(false);
            }
            else if (LevelChildSelctionPanel[4].activeSelf == true)
            {
                LevelChildSelctionPanel[5].SetActive(true);
                LevelChildSelctionPanel[4].SetActive(false);
            }
        }
        else if (ButtonName == "back")
        {
            BackPressOperations();
        }
        else if (ButtonName == "control")
        {
            // Flips the mode and saves it as the string "true" or "false". Handle and Gravity are
            // always left with opposite interactable states.
            isControl = !isControl;
            Handle.interactable = isControl;
            Gravity.interactable = !isControl;
            PlayerPrefs.SetString("control", isControl ? "true" : "false");
            if (!Handle.interactable)
            {
                ControlImage[0].SetActive(true);
                ControlImage[1].SetActive(false);
                isAcceleormeter = false;
            }
            else
            {
                ControlImage[0].SetActive(false);
                ControlImage[1].SetActive(true);
                isAcceleormeter = true;
            }
        }

        else if (ButtonName == "adclose")
        {
            ad1.SetActive(false);
        }

        #region garage
        else if (ButtonName == "nextB")
        {
            // Clears every bike model, panel item and price tag, then moves to the next bike.
            foreach (GameObject go in Bikes)
                go.SetActive(false);
            foreach (Transform trans in StoreUpgradePanel.transform.GetChild(0))
                trans.gameObject.SetActive(false);
            foreach (GameObject go in prices)
                go.SetActive(false);
            selectBike.SetActive(false);
            isGarage = true;
            bikeIndex++;
            // The price tag branches below test the index before it wraps. For example, with four
            // bikes, going forward from 3 gives 4: selectBike shows, no price branch matches, and
            // the index then wraps to 0.
            if (bikeIndex == 4)
            {
                selectBike.SetActive(true);
            }
            // prices[i] is shown for bike i + 1 only when its "bike" pref is not 1, meaning the
            // bike is not owned. Otherwise the select button shows.
            if (bikeIndex == 1 && PlayerPrefs.GetInt("bike1") != 1)
            {
                prices[0].SetActive(true);
            }
            else if (bikeIndex == 2 && PlayerPrefs.GetInt("bike2") != 1)
            {
                prices[0].SetActive(false);
                prices[1].SetActive(true);
            }
            else if (bikeIndex == 3 && PlayerPrefs.GetInt("bike3") != 1)
            {
                prices[0].SetActive(false);
                prices[1].SetActive(false);
                prices[2].SetActive(true);
            }
            else
            {
                selectBike.SetActive(true);
            }
            if (bikeIndex > Bikes.Length - 1)
            {
                bikeIndex = 0;


            }
            // Child 0 of StoreUpgradePanel holds one item per bike in bikeIndex order. Child 4 is
            // the buy button, with its price Text at child 0.
            Bikes[bikeIndex].SetActive(true);
            StoreUpgradePanel.transform.GetChild(0).GetChild(bikeIndex).gameObject.SetActive(true);
            // Bikes the player does not own show the buy button. The label is the price that
            // purchase takes: the index times 5000, and 20000 for bike 3.
            if (PlayerPrefs.GetInt("bike" + bikeIndex) != 1)
            {
                StoreUpgradePanel.transform.GetChild(4).GetComponent<Button>().gameObject.SetActive(true);
                StoreUpgradePanel.transform.GetChild(4).GetChild(0).GetComponent<Text>().text = (bikeIndex == 3 ? 20000 : bikeIndex * 5000) + "";
            }
            else
            {
                StoreUpgradePanel.transform.GetChild(4).GetComponent<Button>().gameObject.SetActive(false);
            }

        }
        else if (ButtonName == "prevB")
        {
        }
        else if (ButtonName == "select")
        {
            // Stores the chosen bike in the "bikes" pref and in the statics, then loads the next
            // scene in build order asynchronously behind the loading panel.
            StoreUpgradePanel.SetActive(false);
            PlayerPrefs.SetInt("bikes", bikeIndex);
            CurrentBike = bikeIndex;
            // For example, bike 1 with 3 saved reusable lives gives 4 + 3 = 7.
            Currentlives = bikeIndex == 0 ? 2 : bikeIndex == 1 ? 4 : 8;
            Currentlives += ReusableLives;
            Application.LoadLevelAsync(Application.loadedLevel + 1);
            LoadingPanel.SetActive(true);

        }
        else if (ButtonName == "sound")
        {
            BackPressOperations();
        }

        else if (ButtonName == "purchase")
        {
        }
        #endregion

        else if (ButtonName == "quit")
        {
            // Closes the quit panel and restores volume to 1, then shows an ad unless ads were
            // removed.
            NewGamePanel.SetActive(true);
            QuitPanel.SetActive(false);
            if (PlayerPrefs.GetInt("music") == 0)
            {
                AudioListener.volume = 1;
            }
            else
            {
                AudioListener.volume = 1;
            }
            if (PlayerPrefs.GetInt("Removeads", 0) == 0)
            {
                AdsManager.Instance.showHeyzapUnityApplovin();
            }
        }
        else if (ButtonName == "quitYes")
        {
            Application.Quit();
        }
        else if (ButtonName == "close")
        {
            // Hides child 10 of the main menu panel, the same object rewardFail shows.
            NewGamePanel.transform.GetChild(10).gameObject.SetActive(false);
        }
        else if (ButtonName == "reward")
        {
        }

        else if (ButtonName == "GameLink1")
        {
            Application.OpenURL("https://store.example/apps/game-one");
        }
        else if (ButtonName == "GameLink2")
        {
            Application.OpenURL("https://store.example/apps/game-two");
        }
    }

    #endregion
    /// <summary>
    /// Charges for whichever price tag is visible: 5000, 10000 or 20000 coins for bikes 1, 2 and 3.
    /// If the balance is short, nothing changes. On success it deducts the coins, saves ownership
    /// and swaps the tag for the select button.
    /// </summary>
    public void purchase()
    {
        isGarage = true;
        if (prices[0].activeSelf && PlayerPrefs.GetInt("coins") >= 5000)
        {
            prices[0].SetActive(false);
            selectBike.SetActive(true);

            PlayerPrefs.SetInt("coins", PlayerPrefs.GetInt("coins") - 5000);
            PlayerPrefs.SetInt("bike" + bikeIndex, 1);
            PlayerPrefs.SetInt("bike1", 1);
        }
        else if (prices[1].activeSelf && PlayerPrefs.GetInt("coins") >= 10000)
        {
            prices[1].SetActive(false);
            selectBike.SetActive(true);
            PlayerPrefs.SetInt("coins", PlayerPrefs.GetInt("coins") - 10000);
            PlayerPrefs.SetInt("bike" + bikeIndex, 1);
            PlayerPrefs.SetInt("bike2", 1);
        }
        else if (prices[2].activeSelf && PlayerPrefs.GetInt("coins") >= 20000)
        {
            prices[2].SetActive(false);
            selectBike.SetActive(true);
            PlayerPrefs.SetInt("coins", PlayerPrefs.GetInt("coins") - 20000);
            PlayerPrefs.SetInt("bike" + bikeIndex, 1);
            PlayerPrefs.SetInt("bike3", 1);
        }
    }
    /// <summary>
    /// Steps back one bike with the same clearing and price checks as nextB. The price checks run
    /// before an index below 0 wraps to the last bike.
    /// </summary>
    public void previous()
    {
        foreach (GameObject go in Bikes)
            go.SetActive(false);
        foreach (Transform trans in StoreUpgradePanel.transform.GetChild(0))
            trans.gameObject.SetActive(false);
        foreach (GameObject go in prices)
            go.SetActive(false);
        selectBike.SetActive(false);
        isGarage = true;
        bikeIndex--;
        print("............." + bikeIndex);
        if (bikeIndex == 0)
        {
            selectBike.SetActive(true);
        }
        if (bikeIndex == 1 && PlayerPrefs.GetInt("bike1") != 1)
        {
            prices[0].SetActive(true);
        }
        else if (bikeIndex == 2 && PlayerPrefs.GetInt("bike2") != 1)
        {
            prices[0].SetActive(false);
            prices[1].SetActive(true);
        }
        else if (bikeIndex == -1 && PlayerPrefs.GetInt("bike3") != 1)
        {
            prices[0].SetActive(false);
            prices[1].SetActive(false);
            prices[2].SetActive(true);
        }
        else
        {
            selectBike.SetActive(true);
        }
        if (bikeIndex < 0)
        {
            // Wraps to the last entry in Bikes, so going back from index 0 lands on Bikes.Length -
            // 1.
            bikeIndex = Bikes.Length - 1;

        }

        Bikes[bikeIndex].SetActive(true);
        StoreUpgradePanel.transform.GetChild(0).GetChild(bikeIndex).gameObject.SetActive(true);
        // Shows the buy button with the price label for bikes whose "bike" + index pref is not 1,
        // and hides it otherwise.
        if (PlayerPrefs.GetInt("bike" + bikeIndex) != 1)
        {
            StoreUpgradePanel.transform.GetChild(4).GetComponent<Button>().gameObject.SetActive(true);
            StoreUpgradePanel.transform.GetChild(4).GetChild(0).GetComponent<Text>().text = (bikeIndex == 3 ? 20000 : bikeIndex * 5000) + "";
        }
        else
        {
            StoreUpgradePanel.transform.GetChild(4).GetComponent<Button>().gameObject.SetActive(false);
        }


    }
    /// <summary>
    /// Moves back one level page, the reverse of the "Lback" branch. When page 0 is showing, no
    /// branch matches.
    /// </summary>
    public void test()
    {
        if (LevelChildSelctionPanel[5].activeSelf == true)
        {
            LevelChildSelctionPanel[5].SetActive(false);
            LevelChildSelctionPanel[4].SetActive(true);
        }
        else if (LevelChildSelctionPanel[4].activeSelf == true)
        {
            LevelChildSelctionPanel[3].SetActive(true);
            LevelChildSelctionPanel[4].SetActive(false);
        }
        else if (LevelChildSelctionPanel[3].activeSelf == true)
        {
            LevelChildSelctionPanel[2].SetActive(true);
            LevelChildSelctionPanel[3].SetActive(false);
        }
        else if (LevelChildSelctionPanel[2].activeSelf == true)
        {
            LevelChildSelctionPanel[1].SetActive(true);
            LevelChildSelctionPanel[2].SetActive(false);
        }
        else if (LevelChildSelctionPanel[1].activeSelf == true)
        {
            LevelChildSelctionPanel[0].SetActive(true);
            LevelChildSelctionPanel[1].SetActive(false);
        }
    }
    #region Share link
    public void rateUs()
    {
        Application.OpenURL("https://store.example/apps/this-game");
    }
    public void likeUs()
    {
        Application.OpenURL("https://social.example/studio-page");
    }
    #endregion
    #region More Panel
    public void more()
    {
        offersPanel.SetActive(false);
        NewGamePanel.SetActive(false);
        garagePanel.SetActive(false);
        morePanel.SetActive(true);


    }
    public void ad_1()
    {
        Application.OpenURL("https://store.example/apps/game-three");
    }
    public void ad_2()
    {
        Application.OpenURL("https://store.example/apps/game-four");
    }
    public void ad_3()
    {
        Application.OpenURL("https://store.example/apps/game-five");
    }
    public void tryIt()
    {
        Application.OpenURL("https://store.example/developer");
    }
    public void cancel()
    {
        NewGamePanel.SetActive(true);
        morePanel.SetActive(false);
    }
    #endregion

    public void share()
    {
        SocialNetworks.ShareURL("Tricky Bike Crazy Stunt Expert Rider Free", "https://store.example/apps/this-game");
    }
    #region Back from screens
    public void backFromVideoError()
    {
        videoErrorPanel.SetActive(false);
        NewGamePanel.SetActive(true);
    }
    #endregion
    /// <summary>
    /// Looks up the MainMenu in the scene on first use and caches it. Unity objects compare equal
    /// to null once destroyed, so the lookup runs again after this one is gone. The getter returns
    /// null while no MainMenu exists.
    /// </summary>
    public static MainMenu Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<MainMenu>();
            }
            return instance;
        }
    }
    static MainMenu instance;
    #region interstitial reward

    /// <summary>
    /// Adds 100 coins to the saved total and refreshes coinsText, which Update does not refresh.
    /// </summary>
    public void rewardCoins()
    {
        PlayerPrefs.SetInt("coins", PlayerPrefs.GetInt("coins") + 100);
        coinsText.text = PlayerPrefs.GetInt("coins").ToString();
    }
    /// <summary>
    /// Shows child 10 of the main menu panel, which the "close" button hides again.
    /// </summary>
    public void rewardFail()
    {
        NewGamePanel.transform.GetChild(10).gameObject.SetActive(true);
    }
    #endregion

    /// <summary>
    /// Re-reads the "lives" pref into both the label and ReusableLives, so the next Currentlives
    /// count includes it.
    /// </summary>
    public void SetLives()
    {
        LivesText.text = PlayerPrefs.GetInt("lives") + " Lives";
        ReusableLives = PlayerPrefs.GetInt("lives", 0);
    }
    private void HideCoins()
    {
        StoreUpgradePanel.transform.GetChild(5).gameObject.SetActive(false);
    }
    /// <summary>
    /// Records the level and opens the garage. Lives are worked out here from the current
    /// bikeIndex, and "select" works them out again after the bike is chosen.
    /// </summary>
    public void LevelSelection(int levelNum)
    {
        CurrentLevel = levelNum;
        garagePanel.SetActive(true);
        LevelSelctionPanel.SetActive(false);

        Currentlives = bikeIndex == 0 ? 2 : bikeIndex == 1 ? 4 : 8;
        Currentlives += ReusableLives;

        // Shows an interstitial ad on each level pick unless the "Removeads" pref is nonzero.
        if (PlayerPrefs.GetInt("Removeads", 0) == 0)
        {
            AdsManager.Instance.ShowInterstitail();
        }


    }
    /// <summary>
    /// Handles the on-screen back button by the first active panel in this order. Unlike Escape,
    /// back from the garage returns to the main menu, and this path never changes volume or shows
    /// an ad when opening the quit panel.
    /// </summary>
    private void BackPressOperations()
    {
        if (NewGamePanel.activeSelf == true)

        {
            NewGamePanel.SetActive(false);
            QuitPanel.SetActive(true);
        }
        else if (garagePanel.activeSelf == true)
        {

            garagePanel.SetActive(false);
            NewGamePanel.SetActive(true);
        }
        else if (LevelSelctionPanel.activeSelf == true)
        {

            LevelSelctionPanel.SetActive(false);
            NewGamePanel.SetActive(true);
            backText.text = "MAIN MENU";
        }
        else if (StoreUpgradePanel.activeSelf == true)
        {

            StoreUpgradePanel.SetActive(false);
            LevelSelctionPanel.SetActive(true);
            backText.text = "LEVELS";
        }
        else if (QuitPanel.activeSelf == true)
        {

            QuitPanel.SetActive(false);
            NewGamePanel.SetActive(true);
            if (PlayerPrefs.GetInt("music") == 0)
            {
                AudioListener.volume = 1;
            }
            else
            {
                AudioListener.volume = 1;
            }
        }
        else if (settingPanel.activeSelf == true)
        {

            settingPanel.SetActive(false);
            NewGamePanel.SetActive(true);
        }
    }

    /// <summary>
    /// Shows a random hint every 3 seconds with no end. Random.Range with int bounds excludes the
    /// upper bound, so indexes run from 0 to temp.Length - 1.
    /// </summary>
    IEnumerator hints()
    {
        while (true)
        {
            int i = UnityEngine.Random.Range(0, temp.Length);
            hintsText.text = temp[i];
            yield return new WaitForSeconds(3f);
            i = UnityEngine.Random.Range(0, temp.Length);
            hintsText.text = temp[i];
            yield return new WaitForSeconds(3f);

        }


    }
    /// <summary>
    /// Starts a rewarded video from the unlock-level button.
    /// </summary>
    public void openLevel()
    { onWatchVideo(); }

    /// <summary>
    /// Only a finished video pays out. Skipped or failed videos do nothing.
    /// </summary>
    private void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                // Both checks run independently. If the main, garage or offers panel is active,
                // 1000 coins are added. If the unlock panel is active, one level is unlocked
                // through isFromVideo and levelsUnlock.
                if (NewGamePanel.activeSelf || garagePanel.activeSelf || offersPanel.activeSelf)
                {
                    PlayerPrefs.SetInt("coins", PlayerPrefs.GetInt("coins") + 1000);
                }
                if (unlockLevelPanel.activeSelf)
                {
                    isFromVideo = true;
                    levelsUnlock();
                }
                break;
            case ShowResult.Skipped:
                break;
            case ShowResult.Failed:
                break;
        }

    }
    /// <summary>
    /// Shows the "rewardedVideo" placement with HandleShowResult as its callback. If no video is
    /// ready, it hides the menu panels and shows the error panel, which backFromVideoError closes
    /// to return to the main menu.
    /// </summary>
    public void onWatchVideo()
    {
        if (Advertisement.IsReady("rewardedVideo"))
        {
            var options = new ShowOptions { resultCallback = HandleShowResult };
            Advertisement.Show("rewardedVideo", options);
        }
        else
        {
            NewGamePanel.SetActive(false);
            garagePanel.SetActive(false);
            offersPanel.SetActive(false);
            unlockLevelPanel.SetActive(false);
            videoErrorPanel.SetActive(true);

        }
    }
}
