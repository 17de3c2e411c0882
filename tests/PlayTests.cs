/*
 * Plays stages through the GameTest base. Open walks from the home screen into a stage, Do runs
 * player commands and returns what they print, and Cell, Text and Active read the board and the
 * screens back. Each test starts on the fresh save the base constructor builds. Some first edit
 * Data or use the Cheat panel to reach later stages. Mat reads a cell's sprite material name,
 * which carries the highlight state the asserts check.
 */
using EVVONEX;
using GooglePlayGames;
using UnityEngine;
using Xunit;

/// <summary>
/// Playing a stage and winning it, and the board's rules they rest on.
/// </summary>
public class PlayTests : GameTest
{
    [Fact]
    public void AStageLoadsItsPuzzleAndTheBoardTakesDigitsPauseAndEscape()
    {
        Open(1, 1);
        // Puzzle 1, row 1: 0 0 0 0 0 4 0 7 9.
        Assert.Equal("4", Cell(6, 1)._text.text);
        // Puzzle digits are drawn bold and cannot be edited.
        Assert.Equal(FontStyle.Bold, Cell(6, 1)._text.fontStyle);
        Assert.False(Cell(6, 1)._editable);

        // Selecting (1,1) marks its row, column and block as Near. (9,1) shares the row, (1,9) the
        // column and (3,3) the block, while (5,5) shares none of them.
        Do("call Game/Board/Cell_1_1 CellSelected");
        Assert.Equal("Selected", Mat(1, 1));
        Assert.Equal("Near", Mat(9, 1));
        Assert.Equal("Near", Mat(1, 9));
        Assert.Equal("Near", Mat(3, 3));
        Assert.Equal("Cell", Mat(5, 5));

        Do("click Game/Num5");
        Assert.Equal("5", Cell(1, 1)._text.text);
        // Pressing the digit the cell already holds clears it.
        Do("click Game/Num5");
        Assert.Equal("", Cell(1, 1)._text.text);

        // A digit pressed on a puzzle cell is ignored, so _num stays 4.
        Do("call Game/Board/Cell_6_1 CellSelected\nclick Game/Num2");
        Assert.Equal(4, Cell(6, 1)._num);
        Do("call Game/Board/Cell_2_4 CellSelected");
        Assert.Equal("Same", Mat(6, 1));

        // Only the 2 before Pause count toward play time, not the 3 while paused. After Resume and
        // 1 more, the clock reads 00:03.
        Do("wait 2\nclick Game/Pause\nwait 3");
        Assert.Equal("00:02", Text("Game/PlayTime"));
        Assert.Equal("pause", Cell(1, 1).GetComponent<Animator>().lastTrigger);
        Do("click Game/Resume\nwait 1");
        Assert.Equal("00:03", Text("Game/PlayTime"));

        Do("key Escape");
        Assert.True(Active("Stage"));
    }

    [Fact]
    public void ASolvedBoardOpensTheResultSavesProgressAndNextLoadsTheNextStage()
    {
        Open(1, 1);
        // Solve prints the success sound once the last cell is written, and the result screen
        // follows after a wait of 2.
        Assert.Contains("sound: success", Solve());
        string printed = Do("wait 2");
        Assert.True(Active("Result"));
        Assert.Equal(1, Data._levelInfo[0].unLockedStageNum);
        // Reloading the local save keeps the unlocked count at 1, so the cleared stage was written
        // to disk.
        BF_DataManager.Instance.LoadPlayerLocalData();
        Assert.Equal(1, Data._levelInfo[0].unLockedStageNum);
        Assert.Contains("sound: resultStar", printed);

        Do("click Result/Next");
        Assert.False(Active("Result"));
        Assert.Equal("2", Text("Game/Stage"));
        // After Next, cell (1,1) matches entry 2 of the sudoku table.
        Assert.Equal(BF_Table.Instance.GetTblSudoku(2).puzzle[0, 0], Cell(1, 1)._num);

        Do("key Escape");
        Assert.False(Active("Stage/Content/Stage2/Lock"));
        Assert.True(Active("Stage/Content/Stage3/Lock"));
    }

    [Fact]
    public void ARewardStageOpensItsRewardFirstAndClaimingGivesTheItem()
    {
        // One unlocked stage makes stage 2 playable, and stage 2 carries the first reward of level
        // 1.
        Data._levelInfo[0].unLockedStageNum = 1;
        Open(1, 2);
        // Solve(1) leaves one cell unfilled, so no reward appears until the board is complete.
        Solve(1);
        Assert.False(Active("StageReward"));
        Solve();
        Do("wait 2");
        Assert.True(Active("StageReward"));
        Assert.False(Active("Result"));

        // Claiming the reward gives one hint and marks _stage_reward[0, 0] as used, and then the
        // result screen opens.
        Do("click StageReward/OK\nwait 1");
        Assert.Equal(1, Data._hintsNum);
        Assert.True(Data._stage_reward[0, 0].Used);
        Assert.True(Active("Result"));
        Assert.False(Active("StageReward"));
    }

    [Fact]
    public void TheLastStageOpensTheNextLevelAndReportsItsAchievement()
    {
        // The Cheat panel unlocks 49 stages of level 3 so that stage 50 can be opened.
        Do("type Cheat/Level 3\ntype Cheat/Stage 49\nclick Cheat/Unlock");
        Open(3, 50);
        Solve();
        Do("wait 3");
        // _levelInfo is indexed from 0, so index 3 is level 4.
        Assert.False(Data._levelInfo[3].islock);
        Assert.Contains("achievement achievement3 100", PlayGamesPlatform.Instance.Reported);
        Do("click Result/Next");
        // Because the next level has just been opened, Next shows the Unlocking popup before
        // moving on.
        Assert.True(Active("Unlocking"));
        Do("click Unlocking/OK");
        Assert.False(Active("Level/Level4/Lock"));
        Assert.Equal("50 / 50", Text("Level/Level3/Stages"));
    }

    [Fact]
    public void AnOpenNextLevelLeadsToItsFirstStageAndPastTheLastLevelComesComingSoon()
    {
        Do("type Cheat/Level 1\ntype Cheat/Stage 49\nclick Cheat/Unlock");
        Open(1, 50);
        Solve();
        // Level 2 is already open on a fresh save, so Next skips Unlocking and loads its stage 1
        // directly.
        Do("wait 3\nclick Result/Next");
        Assert.False(Active("Unlocking"));
        Assert.Equal("Lv 2", Text("Game/Level"));
        Assert.Equal("1", Text("Game/Stage"));

        // Three Escapes back out of the game before level 6 is unlocked. The stage count of 49
        // typed earlier is still in the field.
        Do("key Escape\nkey Escape\nkey Escape\ntype Cheat/Level 6\nclick Cheat/Unlock");
        Open(6, 50);
        Solve();
        Do("wait 3\nclick Result/Next");
        // After level 6's last stage, Next opens ComingSoon and closes Result.
        Assert.True(Active("ComingSoon"));
        Assert.False(Active("Result"));
    }

    [Fact]
    public void ClashingDigitsTurnRedUntilTheRightDigitIsWritten()
    {
        Open(1, 1);
        // A 4 in (1,1) clashes with the 4 at (6,1) in row 1. Both digits turn red and (1,1) takes
        // the Error material.
        Do("call Game/Board/Cell_1_1 CellSelected\nclick Game/Num4");
        Assert.Equal("Error", Mat(1, 1));
        Assert.Equal(new Color32(255, 0, 0, 255), (Color32)Cell(1, 1)._text.color);
        Assert.Equal(new Color32(255, 0, 0, 255), (Color32)Cell(6, 1)._text.color);
        Assert.Equal("Near", Mat(6, 1));

        // Writing the right 5 clears the clash and restores each cell's own text colour.
        Do("click Game/Num5");
        Assert.Equal("Selected", Mat(1, 1));
        Assert.Equal(Cell(1, 1)._editableTextColor, (Color32)Cell(1, 1)._text.color);
        Assert.Equal(Cell(6, 1)._noteTextColor, (Color32)Cell(6, 1)._text.color);
    }

    [Fact]
    public void NotesToggleAndAWrittenDigitTakesItsNoteOffItsRowColumnAndBlock()
    {
        Open(1, 1);
        // In note mode, pressing a digit toggles that note on and off instead of writing it.
        Do("click Game/Note\ncall Game/Board/Cell_1_1 CellSelected\nclick Game/Num3\nclick Game/Num5");
        Assert.True(Active("Game/Board/Cell_1_1/Note3"));
        Do("click Game/Num3");
        Assert.False(Active("Game/Board/Cell_1_1/Note3"));
        // Note mode is still on, so these presses put a note 5 on (2,1) and on (6,2).
        Do("call Game/Board/Cell_2_1 CellSelected\nclick Game/Num5\ncall Game/Board/Cell_6_2 CellSelected\nclick Game/Num5");

        // Writing 5 into (1,1) removes note 5 from (1,1) itself and from (2,1), which shares its
        // row. (6,2) shares no row, column or block with (1,1) and keeps its note.
        Do("click Game/Note\ncall Game/Board/Cell_1_1 CellSelected\nclick Game/Num5");
        Assert.False(Active("Game/Board/Cell_1_1/Note5"));
        Assert.False(Active("Game/Board/Cell_2_1/Note5"));
        Assert.True(Active("Game/Board/Cell_6_2/Note5"));

        // A note clears the digit, so writing that digit again puts it back.
        Do("click Game/Note\nclick Game/Num3\nclick Game/Note\nclick Game/Num5");
        Assert.Equal("5", Cell(1, 1)._text.text);
    }

    [Fact]
    public void AHintWritesTheSolutionAndWithNoneLeftOffersAFreeHint()
    {
        Open(1, 1);
        // A fresh save has no hints, so Hint opens the FreeHint offer and leaves the cell empty.
        Do("call Game/Board/Cell_1_1 CellSelected\nclick Game/Hint");
        Assert.True(Active("FreeHint"));
        Assert.Equal("", Cell(1, 1)._text.text);

        Do("click FreeHint/Close\ntype Cheat/Hint 2\nclick Cheat/AddHint\nclick Game/Hint");
        // With 2 hints, one use writes the solution digit and leaves 1, and that count is saved.
        Assert.Equal("5", Cell(1, 1)._text.text);
        Assert.Equal("1", Text("Game/Hints"));
        BF_DataManager.Instance.LoadPlayerLocalData();
        Assert.Equal(1, Data._hintsNum);
    }

    [Fact]
    public void TheHelpPageOpensOnceOnTheFirstStages()
    {
        Do("click Home/Play\nclick Level/Level1\nclick Stage/Content/Stage1");
        Assert.True(Active("Help/Help1"));
        // The help page does not open again when stage 1 is entered a second time.
        Do("click Help/Close\nkey Escape\nclick Stage/Content/Stage1");
        Assert.False(Active("Help"));
    }

    static string Mat(int x, int y) { return Cell(x, y).GetComponent<SpriteRenderer>().material.name; }
}
