/*
 * Decides when a video ad is due. An ad is due only after more than three minutes and at least two
 * games since the last reset. Showing an ad resets both the timer and the game count.
 */
using System;
using UnityEngine;

public class AdsController
{
    public static AdsController Instance = new AdsController();
    private const int MandatoryGamesCount = 2;

    private TimeSpan TimeElapsed;
    private TimeSpan TimeLimit = new TimeSpan(0, 3, 0);
    private DateTime FirstDateTime;
    private int GamesCount;

    private AdsController()
    {
        GamesCount = 1;
        FirstDateTime = DateTime.Now;
    }
    
    public void Initialize()
    {
        GamesCount = 1;
        FirstDateTime = DateTime.Now;
    }

    public bool IsItTimeToShowAd()
    {
        TimeElapsed = DateTime.Now.Subtract(FirstDateTime);
        // Example: after 3 min 1 s with GamesCount 2 this returns true, while at GamesCount 1 it
        // stays false.
        return ((TimeSpan.Compare(TimeElapsed, TimeLimit) > 0) && (GamesCount >= MandatoryGamesCount));
    }

    public void IncreaseGamesCount()
    {
        GamesCount += 1;
    }

    public void ShowVideoAdIfTimeToShow(Action action)
    {
        if (IsItTimeToShowAd())
        {
            FirstDateTime = DateTime.Now;
            GamesCount = 1;
            AdsManager.Instance.ShowVideoAd(action);
        }
    }

}
