// Stand-in for the Unity Ads service (UnityEngine.Advertisements): there is no ad network here, so an ad
// is always ready, its showing is a printed line, and it reports Finished unless a test set another result.
using System;

namespace UnityEngine.Advertisements;

public enum ShowResult { Failed, Skipped, Finished }

public class ShowOptions
{
    public Action<ShowResult> resultCallback;
}

public static class Advertisement
{
    // Set by a test's own call only: the result of the next ad shown.
    public static ShowResult? NextResult;

    /// <summary>
    /// Always true; Unity Ads gives false before loading.
    /// </summary>
    public static bool IsReady(string placementId) => true;

    public static void Show(string placementId, ShowOptions options)
    {
        Console.WriteLine($"Unity Ads: the {placementId} ad is shown");
        var result = NextResult ?? ShowResult.Finished;
        NextResult = null;
        options.resultCallback(result);
    }
}
