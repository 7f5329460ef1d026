// Stand-in for the phone's share sheet: records what was shared instead of opening it.
public static class SocialNetworks
{
    public static string shared;

    public static void ShareURL(string title, string url) { shared = title + " " + url; }
}
