/*
 * Wraps Google Play Games Services as a singleton. Start configures and activates the platform,
 * then tries a silent sign-in. A successful sign-in raises the GPGS login event, which the puzzle
 * manager uses to re-report level achievements. Achievements are reported as full progress, scores
 * go to one leaderboard, and both UI methods sign in first if needed.
 */
using System;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class GPGS : Singleton<GPGS>
{
    private const string PlayGamesId = "YOUR_PLAY_GAMES_ID";

    public bool Authenticated => Social.Active.localUser.authenticated;


    void Start()
    {
        PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder().Build();
        PlayGamesPlatform.InitializeInstance(config); // 생성한 환경을 설정
        PlayGamesPlatform.DebugLogEnabled = true;     // 테스트 용 로그 표시
        PlayGamesPlatform.Activate();                 // Google Play 게임서비스를 활성화
        SignIn();
    }

    /// <summary>
    /// Returns early when already signed in or offline; there is no retry here.
    /// </summary>
    public void SignIn()
    {
        if (Authenticated)
        {
            return;
        }

        if(Application.internetReachability==NetworkReachability.NotReachable)
        {
            return;
        }

        Social.localUser.Authenticate((bool result, string errormessage) =>
        {
            if (result)
            {
                EventManager.SetGPGSLogIn();
            }
        });
    }

    public void SignOut()
    {
        PlayGamesPlatform.Instance.SignOut();  // 로그아웃
    }
    static Action<bool, string> callback;
    static Action<bool> callback1;
    static Action<bool> callback2;
    static Action<bool> callback3;

    /// <summary>
    /// Progress is capped at 100, so a score of 130 reports 100 and 40 reports 40.
    /// </summary>
    public void UnlockAchievement1(int score)
    {
        if (score >= 100)
        {
            PlayGamesPlatform.Instance.ReportProgress(PlayGamesId, 100, null);
        }
        else
        {
            PlayGamesPlatform.Instance.ReportProgress(PlayGamesId, score, null);
        }
    }

    /// <summary>
    /// Reporting 100 progress unlocks the achievement with the given ID.
    /// </summary>
    public void UnlockAchievement(string GPGSID)
    {
        PlayGamesPlatform.Instance.ReportProgress(GPGSID, 100, null);
    }

    /// <summary>
    /// When signed out, the UI opens only from the sign-in callback after success; the return stops
    /// it from opening before sign-in completes.
    /// </summary>
    public void ShowAchievementUI()
    {
        if (Social.localUser.authenticated == false)
        {
            Social.localUser.Authenticate((bool success) =>
            {
                if (success)
                {
                    Social.ShowAchievementsUI();
                }
            });
            return;
        }

        Social.ShowAchievementsUI();
    }

    public void ReportScore(int score)
    {
        PlayGamesPlatform.Instance.ReportScore(score, PlayGamesId,
           (bool success) =>
           {
               if (success)
               {
                   return;
               }
               else
               {
                   return;
               }
           });
    }

    /// <summary>
    /// Same sign-in flow as ShowAchievementUI, but an already signed-in user gets the Play Games
    /// leaderboard UI directly.
    /// </summary>
    public void ShowLeaderboardUI()
    {
        if (Social.localUser.authenticated == false)
        {
            Social.localUser.Authenticate((bool success) =>
            {
                if (success)
                {
                    Social.ShowLeaderboardUI();
                }
            });
            return;
        }
        PlayGamesPlatform.Instance.ShowLeaderboardUI();
    }
}
