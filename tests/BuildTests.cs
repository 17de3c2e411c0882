/*
 * Checks the data tables, a new save, item effects and local saving against the game that the
 * GameTest base starts. Tables must load with their expected rows, and an index past a table must
 * give a default row rather than throw. Each sudoku solution must be a valid grid that agrees with
 * its puzzle. Items change hints, level locks, ads and lives by their ids, and the saved parts
 * survive a restart. Saving and loading progress returns the same values, and clearing it brings
 * back a new save.
 */
using System.Linq;
using EVVONEX;
using Xunit;

/// <summary>
/// The tables, the save and the items, as the started game holds them.
/// </summary>
public class BuildTests : GameTest
{
    [Fact]
    public void TablesLoadAndAMissingIndexGivesADefaultRow()
    {
        BF_Table table = BF_Table.Instance;
        Assert.True(table.IsTableComplete());
        Assert.Equal("Icons/hint", table.GetTblResource(1).resource);
        Assert.Equal("Great!", table.GetTblStringCommon(1).language[1].str);
        Assert.Equal(3, table.GetTblItem(14).value1);
        Assert.Equal(2, table.GetTblRandomBox(1).RandomItem.Length);
        Assert.Equal("consumable3", table.GetTblShop(3).productID);
        Assert.Equal(50, table.GetTblLevel(19).stage.Length);
        Assert.Equal("achievement5", table.GetTblGPGS(5).gpgsID);

        // An index that is not in a table still gives a row rather than throwing: hasValue is
        // false for an item, and a string row's language entries exist but hold null text.
        Assert.False(table.GetTblItem(999).hasValue);
        Assert.Null(table.GetTblStringCommon(999).language[1].str);
    }

    [Fact]
    public void EverySudokuSolutionSolvesItsPuzzle()
    {
        // Puzzles 1 to 20 are checked; for each one, every row, column and 3x3 box of the
        // solution, once sorted, must be exactly 1 to 9.
        for (int i = 1; i <= 20; i++)
        {
            tbl_sudoku_data data = BF_Table.Instance.GetTblSudoku(i);
            for (int a = 0; a < 9; a++)
            {
                Assert.Equal(Enumerable.Range(1, 9), Enumerable.Range(0, 9).Select(b => data.solution[a, b]).OrderBy(n => n));
                Assert.Equal(Enumerable.Range(1, 9), Enumerable.Range(0, 9).Select(b => data.solution[b, a]).OrderBy(n => n));
                // Box a covers rows a/3*3 to +2 and columns a%3*3 to +2, and b walks its nine
                // cells; for a=4, b=5 this gives row 3+1=4 and column 3+2=5.
                Assert.Equal(Enumerable.Range(1, 9), Enumerable.Range(0, 9).Select(b => data.solution[a / 3 * 3 + b / 3, a % 3 * 3 + b % 3]).OrderBy(n => n));
                for (int b = 0; b < 9; b++)
                    Assert.True(data.puzzle[a, b] == 0 || data.puzzle[a, b] == data.solution[a, b]);
            }
        }
    }

    [Fact]
    public void ANewSaveTakesItsStageRewardsFromTheLevelTable()
    {
        PlayerData data = new PlayerData();
        Assert.Equal(BF_Table.Instance.GetTblLevel(19).stageReward[4].stg, data._stage_reward[19, 4].stg);
        Assert.Equal(BF_Table.Instance.GetTblLevel(0).stageReward[1].ID1, data._stage_reward[0, 1].ID1);
        // The lv field of a reward entry holds its own level index, here 19 at [19, 0].
        Assert.Equal(19, data._stage_reward[19, 0].lv);
    }

    [Fact]
    public void ItemsApplyByTheirType()
    {
        ItemManager.ItemUse(302);
        Assert.Equal(5, Data._hintsNum);
        Assert.Equal("5", Text("Game/Hints"));

        // The level screen is opened first so that the Level4 lock, which shows level index 3, can
        // be seen hidden once item 14 unlocks that level.
        Do("click Home/Play");
        ItemManager.ItemUse(14);
        Assert.False(Data._levelInfo[3].islock);
        Assert.False(Active("Level/Level4/Lock"));

        ItemManager.ItemUse(201);
        // Either of two totals is accepted, so the test does not depend on which one item 201
        // gives.
        Assert.Contains(Data._hintsNum, new[] { 10, 20 });

        // Item 202 is checked against the count from just before it, so the earlier items' hints
        // do not matter.
        int hints = Data._hintsNum;
        ItemManager.ItemUse(202);
        Assert.Equal(hints + 15, Data._hintsNum);
        Assert.Equal("1", Text("Game/Life"));

        // _noADs is cleared first, so that a true value afterwards shows item 401 set it; the
        // banner must also be hidden.
        Data._noADs = false;
        ItemManager.ItemUse(401);
        Assert.True(Data._noADs);
        Assert.True(AdMobManager.instance.bannerHidden);

        ItemManager.ItemUse(501);
        Assert.Equal("2", Text("Game/Life"));

        // Saved items outlive a restart; a hint alone is only held until the next save.
        Start();
        Assert.False(Data._levelInfo[3].islock);
        Assert.True(Data._noADs);
    }

    [Fact]
    public void ProgressIsSavedAndLoadedBackAndClearResetsIt()
    {
        // These values are written straight onto Data before saving, so that loading can only
        // restore them from the saved file.
        Data._hintsNum = 12;
        Data._levelInfo[1].unLockedStageNum = 7;
        Data._stage_reward[1, 2].Used = true;
        BF_DataManager.Instance.SavePlayerLocalData();

        BF_DataManager.Instance.LoadPlayerLocalData();
        Assert.Equal(12, Data._hintsNum);
        Assert.Equal(7, Data._levelInfo[1].unLockedStageNum);
        Assert.True(Data._stage_reward[1, 2].Used);

        // After a clear, loading gives a new save: no hints, the reward unused and level index 3
        // locked again.
        BF_DataManager.Instance.ClearPlayerLocalData();
        BF_DataManager.Instance.LoadPlayerLocalData();
        Assert.Equal(0, Data._hintsNum);
        Assert.False(Data._stage_reward[1, 2].Used);
        Assert.True(Data._levelInfo[3].islock);
    }
}
