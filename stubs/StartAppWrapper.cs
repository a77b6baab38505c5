// Stand-in for the StartApp ad network's Unity wrapper (not its code): an ad is loaded, and shown only
// when one is loaded; both are logged.
using UnityEngine;

public static class StartAppWrapper
{
    static bool loaded;

    public static void loadAd()
    {
        loaded = true;
        Engine.Log("StartApp ad loaded");
    }

    public static void showAd()
    {
        if (loaded) Engine.Log("StartApp ad shown");
        loaded = false;
    }
}
