/*
 * Drives the start-up, the menus, the level and stage lists, the daily reward timer, the Cheat
 * panel and the language labels through the GameTest base. Several tests change Data or
 * PlayerPrefs and then call Start() to rebuild the scene, so the new scene reads the change as it
 * starts. The save folder made by the base constructor stays in place across those restarts and is
 * deleted only in Dispose.
 */
using System;
using EVVONEX;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The start, the menus, the level and stage lists, the daily timer, the developer panel and the
/// labels, driven from the start as the player drives them.
/// </summary>
public class StartTests : GameTest
{
    [Fact]
    public void StartOpensHomeAndARestartKeepsProgressAndTakesTheTimeAwayOff()
    {
        Assert.True(Active("Home"));
        Assert.True(BF_DataManager.Instance.bInit);
        Do("type Cheat/Hint 4\nclick Cheat/AddHint");
        // A quit time three days old is set before quitting, to show that quitting writes a new
        // one.
        Data._quitTime = DateTime.Now.AddDays(-3);
        Do("quit");

        Start();
        Assert.Equal(4, Data._hintsNum);
        // After the restart, BF_App's _quitTime is within a minute of now, so the old value was
        // replaced on quit.
        Assert.True(DateTime.Now - BF_App.Instance._quitTime < TimeSpan.FromMinutes(1));

        double remain = Data._daily_Reward_remain_time;
        // A saved quit time one hour old takes about 3600 off the daily timer on start. The range
        // allows up to 2 more for time spent starting.
        Data._quitTime = DateTime.Now.AddHours(-1);
        BF_DataManager.Instance.SavePlayerLocalData();
        Start();
        Assert.InRange(Data._daily_Reward_remain_time, remain - 3602, remain - 3599);
    }

    [Fact]
    public void EscapeClosesASubPopupFirstStepsBackAndAsksToQuitOnHome()
    {
        // The MoreGames popup is open at start, and the first Escape closes only that popup.
        Assert.True(Active("MoreGames"));
        Do("key Escape");
        Assert.False(Active("MoreGames"));
        Assert.False(Active("Quit"));
        Do("key Escape");
        Assert.True(Active("Quit"));

        Do("click Home/Play");
        Assert.True(Active("Level"));
        Assert.False(Active("Home"));
        Assert.False(Active("Quit"));
        Do("click Level/Level1");
        Assert.True(Active("Stage"));
        Assert.False(Active("Level"));
        Do("key Escape");
        Assert.True(Active("Level"));
        Do("key Escape");
        Assert.True(Active("Home"));
    }

    [Fact]
    public void LevelListShowsTitlesProgressAndLocksAndLeadsToStagesOrTheShop()
    {
        // An unlocked count of 3 on level 2 shows as "3 / 50". Level 3 is open and level 4 onward
        // is locked.
        Data._levelInfo[1].unLockedStageNum = 3;
        Do("click Home/Play");
        Assert.Equal("Beginner", Text("Level/Level1/Title"));
        Assert.Equal("3 / 50", Text("Level/Level2/Stages"));
        Assert.False(Active("Level/Level3/Lock"));
        Assert.True(Active("Level/Level4/Lock"));
        Assert.True(Active("Level/Level10/Lock"));

        // A locked level opens the shop for that level instead of its stage list.
        Do("click Level/Level5");
        Assert.True(Active("Shop_pop"));
        Assert.Equal("Unlock level 5", Text("Shop_pop/Title"));
        Assert.False(Active("Stage"));

        Do("click Shop_pop/Close\nclick Level/Level2");
        Assert.True(Active("Stage"));
        // _selectlevel counts from 0, so Level2 is stored as 1.
        Assert.Equal(1, Data._selectlevel);
    }

    [Fact]
    public void StageListShowsClearedPlayableAndLockedStagesAndAPlayableOneLoadsItsPuzzle()
    {
        Data._levelInfo[0].unLockedStageNum = 2;
        Do("click Home/Play\nclick Level/Level1");
        Assert.Equal("LEVEL 1", Text("Stage/Title"));
        // With 2 stages unlocked, stage 2 has a white star and stage 3 a dark one, while stage 3
        // stays playable.
        Assert.Equal((Color)new Color32(255, 255, 255, 255), Player.Find("Stage/Content/Stage2/Star").GetComponent<Image>().color);
        Assert.Equal((Color)new Color32(32, 32, 32, 255), Player.Find("Stage/Content/Stage3/Star").GetComponent<Image>().color);
        Assert.False(Active("Stage/Content/Stage3/Lock"));
        Assert.True(Active("Stage/Content/Stage4/Lock"));
        Assert.False(Active("Stage/Content/Stage2/Reward"));
        Assert.True(Active("Stage/Content/Stage10/Reward"));
        Assert.False(Active("Stage/Content/Stage11/Reward"));

        // A level whose rewards sit at other stages shows only its own marks.
        StageReward reward = BF_Table.Instance.GetTblLevel(1).stageReward[1];
        reward.stg = 10;
        Do("key Escape\nclick Level/Level2");
        reward.stg = 9;
        Assert.False(Active("Stage/Content/Stage10/Reward"));
        Assert.True(Active("Stage/Content/Stage11/Reward"));
        Do("key Escape\nclick Level/Level1");

        // Clicking a locked stage prints "does not click" and the stage list stays open.
        Assert.Contains("does not click", Do("click Stage/Content/Stage4"));
        Assert.True(Active("Stage"));

        Do("click Stage/Content/Stage3");
        Assert.False(Active("Stage"));
        Assert.Equal(2, Data._selectStage);
        Assert.Equal("3", Text("Game/Stage"));
        // Stage 3 loads the puzzle found at index 2 of level 0's stage list, matching _selectStage
        // 2.
        int[,] puzzle = BF_Table.Instance.GetTblSudoku(BF_Table.Instance.GetTblLevel(0).stage[2]).puzzle;
        for (int y = 1; y <= 9; y++)
            for (int x = 1; x <= 9; x++)
                Assert.Equal(puzzle[x - 1, y - 1], Cell(x, y)._num);
    }

    [Fact]
    public void DailyRewardTimerCountsDownAndClaimingGrantsItemOneAndRestartsIt()
    {
        double remain = Data._daily_Reward_remain_time;
        Do("wait 5");
        // Five of waiting takes 5 off the remaining time, compared to three decimals, and the
        // Cheat panel shows 23:59:5x.
        Assert.Equal(remain - 5, Data._daily_Reward_remain_time, 3);
        Assert.Matches(@"^23:59:5\d$", Text("Cheat/Time"));

        Do("call App ResetDailyRewardTime");
        // Resetting the daily timer restarts it at 86400 and grants one hint.
        Assert.Equal(86400, Data._daily_Reward_remain_time);
        Assert.Equal(1, Data._hintsNum);
    }

    [Fact]
    public void DeveloperPanelAddsHintsUnlocksALevelsStagesAndResets()
    {
        Do("type Cheat/Hint 7\nclick Cheat/AddHint\ntype Cheat/Level 5\ntype Cheat/Stage 12\nclick Cheat/Unlock\nclick Home/Play");
        Assert.Equal(7, Data._hintsNum);
        Assert.False(Active("Level/Level5/Lock"));
        Assert.Equal("12 / 50", Text("Level/Level5/Stages"));
        Do("click Level/Level5");
        // With 12 stages unlocked, stage 13 is playable and stage 14 is locked.
        Assert.False(Active("Stage/Content/Stage13/Lock"));
        Assert.True(Active("Stage/Content/Stage14/Lock"));

        // Reset takes the hints back to 0 and locks level 5 again.
        Do("click Cheat/Reset");
        Assert.Equal(0, Data._hintsNum);
        Assert.True(Data._levelInfo[4].islock);
    }

    [Fact]
    public void LabelsShowTheChosenLanguage()
    {
        PlayerPrefs.SetInt(BF_Define.KEY_SETTING_LANGUAGE, 0);
        // Language 0 gives the labels checked next, and language 2 gives "Jugar". Each setting
        // takes effect only after Start() rebuilds the scene.
        Start();
        Do("click Home/Play");
        Assert.Equal("플레이", Text("Home/PlayLabel"));
        Assert.Equal("초보", Text("Level/Level1/Title"));

        PlayerPrefs.SetInt(BF_Define.KEY_SETTING_LANGUAGE, 2);
        Start();
        Assert.Equal("Jugar", Text("Home/PlayLabel"));
        Assert.Equal("1", Text("Game/MainText/LevelNum"));
        Assert.Equal("0", Text("Game/MainText/StageNum"));
    }
}
