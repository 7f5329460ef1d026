using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
    static bool Open(Host host, int level)
    {
        return host.Menu.LevelChildSelctionPanel[level / 5].transform.GetChild(level % 5).GetComponent<Button>().interactable;
    }

    [Fact]
    public void CareerOpensThePageOfTheFurthestLevel()
    {
        PlayerPrefs.SetInt("levels", 7);
        Host host = new Host();
        host.Run("MainMenuButtons career");
        Assert.True(host.Menu.LevelSelctionPanel.activeSelf);
        Assert.True(host.Menu.LevelChildSelctionPanel[1].activeSelf);
        Assert.False(host.Menu.LevelChildSelctionPanel[0].activeSelf);
        for (int level = 0; level < 10; level++)
            Assert.Equal(level <= 7, Open(host, level));
    }

    [Fact]
    public void OneControlPressAfterAStartLeavesSavedTiltSteering()
    {
        PlayerPrefs.SetString("control", "true");
        Host host = new Host();
        host.Run("MainMenuButtons control");
        Assert.False(host.Menu.Handle.interactable);
        Assert.True(host.Menu.Gravity.interactable);
        Assert.False(MainMenu.isAcceleormeter);
        Assert.Equal("false", PlayerPrefs.GetString("control"));
    }
}
