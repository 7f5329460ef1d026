// Stand-in for the game's manager of its ad networks. Ad services are not rebuilt: it records what
// was asked of it, in order, and shows nothing.
using System.Collections.Generic;

public class AdsManager
{
    public static AdsManager Instance = new AdsManager();
    public List<string> asked = new List<string>();

    public void showBanner() { asked.Add("showBanner"); }
    public void hideBanner() { asked.Add("hideBanner"); }
    public void ShowInterstitail() { asked.Add("ShowInterstitail"); }
    public void showUnityHeyzapApplovin() { asked.Add("showUnityHeyzapApplovin"); }
    public void showHeyzapUnityApplovin() { asked.Add("showHeyzapUnityApplovin"); }
    public void showUnityApplovinAdmob() { asked.Add("showUnityApplovinAdmob"); }
}
