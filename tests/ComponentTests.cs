/*
 * Tests components that the game scene does not hold, each on bare objects built inside the test.
 * The constructor and Dispose both clear the engine, so every test starts from a cleared engine
 * and leaves the same for the next. Add attaches a component while its object is inactive and runs
 * the wiring callback before switching the object back on. That way the fields a component reads
 * when it activates are already set, as they would be in a loaded scene. Timed behaviour is driven
 * with Engine.Frame and Engine.Run, and pooled objects are checked by their active flag and their
 * parent.
 */
using System;
using System.IO;
using System.Reflection;
using EVVONEX;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The components that the sudoku scene does not hold, each in a scene of just what it needs.
/// </summary>
public class ComponentTests : IDisposable
{
    /// <summary>
    /// Clearing on both construction and disposal means no test depends on what an earlier one left
    /// behind.
    /// </summary>
    public ComponentTests() { Engine.Clear(); }
    public void Dispose() { Engine.Clear(); }

    /// <summary>An object whose components are wired while it is inactive, as a scene holds them.</summary>
    static T Add<T>(GameObject go, Action<T> wire = null) where T : Component
    {
        // The object's own active flag is remembered so that an object that was already inactive
        // stays inactive after wiring.
        bool active = go.activeSelf;
        // Unity defers a component's Awake and OnEnable while its object is inactive, so the wire
        // callback can set fields before the component first runs.
        go.SetActive(false);
        T c = go.AddComponent<T>();
        wire?.Invoke(c);
        go.SetActive(active);
        return c;
    }

    [Fact]
    public void TiltMovesTheObjectWithinItsBounds()
    {
        GameObject go = new GameObject("Tilt");
        Add<AccelerationManager>(go);
        // A tilt of (1, -3) pushes right and down. One frame moves the object only part of the
        // way, and a longer run stops it at x 0.5 and y -1 even though the tilt keeps pushing.
        Input.acceleration = new Vector3(1f, -3f, 0f);
        Engine.Frame();
        Assert.True(go.transform.position.x > 0f && go.transform.position.x < 0.5f);
        Engine.Run(1f);
        Assert.Equal(0.5f, go.transform.position.x);
        Assert.Equal(-1f, go.transform.position.y);
        // Input.acceleration is static, so it is reset here to keep this tilt out of later tests.
        Input.acceleration = Vector3.zero;
    }

    [Fact]
    public void AToggleGroupReportsTheToggleTurnedOn()
    {
        GameObject group = new GameObject("Group");
        BetterToggleGroup better = Add<BetterToggleGroup>(group);
        Toggle[] toggles = new Toggle[3];
        for (int i = 0; i < 3; i++)
        {
            GameObject go = new GameObject("Toggle" + i);
            go.transform.SetParent(group.transform);
            toggles[i] = go.AddComponent<Toggle>();
            // Toggles join the group through their own group property, which the group does not
            // set for them.
            toggles[i].group = better;
        }
        Toggle changed = null;
        better.OnChange += t => changed = t;
        Engine.Frame();

        toggles[0].isOn = true;
        // Turning a second toggle on turns the first one off. OnChange receives the toggle that is
        // now on, and Active returns that same toggle.
        toggles[2].isOn = true;
        Assert.Same(toggles[2], changed);
        Assert.False(toggles[0].isOn);
        Assert.Same(toggles[2], better.Active());
    }

    [Fact]
    public void PooledPiecesGoBackToTheirPoolOnClearAfterAWhileAndOnQuitAtOnce()
    {
        ObjectPool pool = Add<ObjectPool>(new GameObject("Pool"));
        GameObject oneway = new GameObject("OneWay");
        Add<OnewayManager>(oneway);
        GameObject block = new GameObject("Block");
        Add<Animator>(block);
        // The block holds point 5. An undo to 6 leaves it alone because the point comes before 6,
        // while an undo to 3 resets it to -1 because the point lies past 3.
        F_BaseBlcokManager blockManager = Add<F_BaseBlcokManager>(block, b => b._pointNum = 5);
        GameObject hint = new GameObject("Hint");
        Add<Hint_manager>(hint, h => { h._text = hint.AddComponent<TextMesh>(); h._index = "7"; });
        // The hint copies _index into its TextMesh when Add switches the object back on, before
        // any event fires.
        Assert.Equal("7", hint.GetComponent<TextMesh>().text);

        EventManager.SetUndoDrawLine(6);
        Assert.Equal(5, blockManager._pointNum);
        EventManager.SetUndoDrawLine(3);
        Assert.Equal(-1, blockManager._pointNum);

        // A clear sets the block's Clear trigger at once, but pieces return to the pool only
        // later. The one-way piece is still active after 1.25 and gone after a further 0.5.
        EventManager.SetClearStage();
        Assert.Equal("Clear", block.GetComponent<Animator>().lastTrigger);
        Engine.Run(1.25f);
        Assert.True(oneway.activeSelf);
        Engine.Run(0.5f);
        Assert.False(oneway.activeSelf);
        // Going back to the pool means two things: the object is inactive and it is parented under
        // the ObjectPool's transform.
        Assert.Same(pool.transform, oneway.transform.parent);
        Assert.False(block.activeSelf);
        // The hint survives the clear and leaves only on quit, where it returns to the pool with
        // no wait.
        Assert.True(hint.activeSelf);

        EventManager.SetQuitStage();
        Assert.False(hint.activeSelf);
        Assert.Same(pool.transform, hint.transform.parent);

        // The block is switched back on by hand to show that a reset on its own also deactivates
        // it.
        block.SetActive(true);
        EventManager.SetResetStage();
        Assert.False(block.activeSelf);
    }

    [Fact]
    public void ATwoWayLineDrawsShowsItsCountAndGoesBackToThePoolOnQuit()
    {
        ObjectPool pool = Add<ObjectPool>(new GameObject("Pool"));
        GameObject go = new GameObject("TwoWay");
        TwoWayManager two = Add<TwoWayManager>(go, t =>
        {
            t._text = go.AddComponent<TextMesh>();
            t._two_line_down = new GameObject("Down").AddComponent<LineRenderer>();
            t._two_line_up = new GameObject("Up").AddComponent<LineRenderer>();
            t._two_line_up.material = new Material("Line");
        });

        two.DrawLine(new Vector3(0, 0, 1), new Vector3(3, 4, 1));
        Assert.Equal(20f, two._two_line_up.material.mainTextureScale.x);
        // The down line keeps the end point's x and y but sits at z -0.3, while the up line keeps
        // the given z of 1.
        Assert.Equal(new Vector3(3, 4, -0.3f), two._two_line_down.GetPosition(1));
        Assert.Equal(new Vector3(3, 4, 1), two._two_line_up.GetPosition(1));

        // A count of 1 shows "1" and only the up line. A count of 0 empties the text and hides the
        // up line as well.
        two.SetVisible(1);
        Assert.Equal("1", two._text.text);
        Assert.False(two._two_line_down.gameObject.activeSelf);
        Assert.True(two._two_line_up.gameObject.activeSelf);
        two.SetVisible(0);
        Assert.Equal("", two._text.text);
        Assert.False(two._two_line_up.gameObject.activeSelf);

        EventManager.SetQuitStage();
        Assert.False(go.activeSelf);
        Assert.Same(pool.transform, go.transform.parent);
    }

    [Fact]
    public void FlyingTextShowsItsMessageAndGoesBackToThePoolAfterItsLifeTime()
    {
        ObjectPool pool = Add<ObjectPool>(new GameObject("Pool"));
        GameObject go = new GameObject("Fly");
        // The message and font size reach the TextMesh when the object activates, so they are
        // readable straight after Add.
        Add<flyingText>(go, f => { f._textMesh = go.AddComponent<TextMesh>(); f._msg = "+10"; f._size = 40; });
        Assert.Equal("+10", go.GetComponent<TextMesh>().text);
        Assert.Equal(40, go.GetComponent<TextMesh>().fontSize);

        // The lifetime ends somewhere between 0.75 and 1.25 of run time.
        Engine.Run(0.75f);
        Assert.True(go.activeSelf);
        Engine.Run(0.5f);
        Assert.False(go.activeSelf);
        // _elapsedTime is back to 0 once the text is pooled, so a reused one starts its lifetime
        // over.
        Assert.Equal(0f, go.GetComponent<flyingText>()._elapsedTime);
    }

    [Fact]
    public void TheImageCellShowsTableOnesPuzzleHighlightsWritesAndNotes()
    {
        // persistentDataPath points at a fresh temp folder, so whatever BF_App saves there is
        // removed at the end of the test.
        Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "sudoku-test-" + Guid.NewGuid());
        Add<BF_App>(new GameObject("App"));
        Material cellMat = new Material("Cell"), selected = new Material("Selected"), same = new Material("Same");
        Sudoku_Cell[,] cells = new Sudoku_Cell[10, 10];
        // Five cells are enough here. (1,1), (2,1) and (6,1) share row 1, (2,4) shares column 2
        // with (2,1) and holds the same 4 as (6,1), and (5,5) shares nothing with (2,4).
        foreach ((int x, int y) in new[] { (1, 1), (2, 1), (6, 1), (2, 4), (5, 5) })
        {
            GameObject go = new GameObject("Cell_" + x + "_" + y);
            cells[x, y] = Add<Sudoku_Cell>(go, c =>
            {
                c._x = x;
                c._y = y;
                // Block IDs count blocks row by row from 0. For example, (2,4) gives 1*3 + 0 = 3
                // and (5,5) gives 1*3 + 1 = 4.
                c._blockID = (y - 1) / 3 * 3 + (x - 1) / 3;
                go.AddComponent<Image>();
                c._text = go.AddComponent<Text>();
                for (int n = 0; n < 9; n++)
                {
                    c._note[n] = new GameObject("Note" + (n + 1));
                    c._note[n].SetActive(false);
                }
                c._cell_mat = cellMat;
                c._Cell_Selected = selected;
                c._Cell_Same = same;
            });
        }
        Engine.Frame();
        // Puzzle 1: row 1 is 0 0 0 0 0 4 0 7 9, and (2, 4) holds a 4.
        Assert.Equal("4", cells[6, 1]._text.text);
        Assert.False(cells[6, 1]._editable);
        Assert.Equal("", cells[1, 1]._text.text);

        // Selecting (2,4) marks (6,1), which holds the same digit, as Same, and (2,1), in the same
        // column, as Selected. (5,5) keeps the plain cell material.
        cells[2, 4].CellSelected();
        Assert.Equal("Same", cells[6, 1].GetComponent<Image>().material.name);
        Assert.Equal("Selected", cells[2, 1].GetComponent<Image>().material.name);
        Assert.Equal("Cell", cells[5, 5].GetComponent<Image>().material.name);

        // Note number 3 lands in _note[2], because notes are stored from index 0.
        EventManager.SetSudoku_NoteNum(1, 1, 3);
        Assert.True(cells[1, 1]._note[2].activeSelf);
        EventManager.SetSudoku_ChangeNum(1, 1, 0, 5);
        Assert.Equal("5", cells[1, 1]._text.text);
        Assert.False(cells[1, 1]._note[2].activeSelf);
        // A note on a cell that holds a digit clears that digit, so the next write of 5 puts it
        // back. The write after that, with an identical 5, empties the cell.
        EventManager.SetSudoku_NoteNum(1, 1, 3);
        EventManager.SetSudoku_ChangeNum(1, 1, 0, 5);
        Assert.Equal("5", cells[1, 1]._text.text);
        EventManager.SetSudoku_ChangeNum(1, 1, 0, 5);
        Assert.Equal("", cells[1, 1]._text.text);
        // (6,1) is a puzzle digit and not editable, so a write to it leaves the 4 in place.
        EventManager.SetSudoku_ChangeNum(6, 1, 1, 5);
        Assert.Equal("4", cells[6, 1]._text.text);
        Directory.Delete(Application.persistentDataPath, true);
    }

    [Fact]
    public void TimerTimesOutAtItsLimitAndScoreIsCappedAndCleared()
    {
        // With a limit of 2, one step of 1.5 is still under the limit and a second step, reaching
        // 3.0, times out.
        Timer timer = new Timer(2f);
        timer.Update(1.5f);
        Assert.False(timer.IsTimeOut);
        timer.Update(1.5f);
        Assert.True(timer.IsTimeOut);
        timer.Reset();
        Assert.False(timer.IsTimeOut);

        Score score = new Score();
        // _score is private, so reflection reads it. 300 - 100 gives 200, and adding 2000000 is
        // capped at 999999.
        FieldInfo value = typeof(Score).GetField("_score", BindingFlags.Instance | BindingFlags.NonPublic);
        score.Add(300);
        score.Add(-100);
        Assert.Equal(200, value.GetValue(score));
        score.Add(2000000);
        Assert.Equal(999999, value.GetValue(score));
        score.Clear();
        Assert.Equal(0, value.GetValue(score));
    }

    [Fact]
    public void DebugWrappersCompileOutWithoutEnableLog()
    {
        TextWriter console = Console.Out;
        StringWriter printed = new StringWriter();
        Console.SetOut(printed);
        Debug.Log("hidden");
        Debug.LogError("hidden");
        Debug.Assert(false);
        // Console.Out is restored before asserting, so a failing assert cannot leave the console
        // captured.
        Console.SetOut(console);
        Assert.Equal("", printed.ToString());
    }
}
