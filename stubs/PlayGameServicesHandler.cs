// Stand-in for the Google Play Games services handler (sign-in, leaderboard, achievements). No
// service is reached: the local player signs in and out at once, and each call prints one line for
// what the real service would show.
using System;
using System.Collections.Generic;
using UnityEngine;

public class PlayGameServicesHandler : MonoBehaviour
{
    public static PlayGameServicesHandler Instance;
    public static event Action<bool> PlayGamesSignInEvent;

    public bool signedIn;
    public int bestScore;
    public List<int> unlockedAchievements = new List<int>();

    void Awake()
    {
        Instance = this;
    }

    /// <summary>Signs in when signed out and out when signed in, and tells the listeners.</summary>
    public void PlayGamesButtonClick()
    {
        signedIn = !signedIn;
        print("Play Games: signed " + (signedIn ? "in" : "out"));
        if (PlayGamesSignInEvent != null) PlayGamesSignInEvent(signedIn);
    }

    public void ShowLeaderBoard(string leaderboardId)
    {
        print("Play Games: leaderboard, best score " + bestScore);
    }

    public void ShowAcheivements()
    {
        print("Play Games: achievements unlocked " + string.Join(", ", unlockedAchievements));
    }

    public void PushScoreToLeaderBoard(int score, string leaderboardId)
    {
        bestScore = Math.Max(bestScore, score);
        print("Play Games: score " + score + " sent, best " + bestScore);
    }

    public void UnlockAchievement(int achievementIndex)
    {
        if (!unlockedAchievements.Contains(achievementIndex)) unlockedAchievements.Add(achievementIndex);
        print("Play Games: achievement " + achievementIndex + " unlocked");
    }
}
