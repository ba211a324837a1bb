// Stand-in for the Google Analytics plugin (not the real library): only the bundle identifier lookup.
using UnityEngine;

public class GoogleAnalyticsV4 : MonoBehaviour
{
    public static string GetBundleIdentifier()
    {
        return Application.identifier;
    }
}
