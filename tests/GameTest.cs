using System;
using System.IO;
using EVVONEX;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game's scene on a fresh save, drives it as the player does and reads what it shows
/// and prints.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected readonly string _dir = Path.Combine(Path.GetTempPath(), "sudoku-test-" + Guid.NewGuid());
    readonly StringWriter _out = new StringWriter();
    readonly TextWriter _console = Console.Out;

    protected GameTest()
    {
        Console.SetOut(_out);
        Application.persistentDataPath = _dir;
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        PlayerPrefs.SetInt(BF_Define.KEY_SETTING_LANGUAGE, 1);
        UnityEngine.Purchasing.StandInStore.Pays = false;
        GooglePlayGames.PlayGamesPlatform.Instance.SignOut();
        Start();
    }

    protected void Start()
    {
        Engine.Clear();
        Scene.Build();
        Engine.Frame();
    }

    public void Dispose()
    {
        Engine.Clear();
        Console.SetOut(_console);
        if (Directory.Exists(_dir))
            Directory.Delete(_dir, true);
    }

    protected static PlayerData Data { get { return BF_DataManager.Instance.playerData; } }

    /// <summary>Runs the commands, one a line, and gives what they printed.</summary>
    protected string Do(string commands)
    {
        _out.GetStringBuilder().Clear();
        foreach (string line in commands.Split('\n'))
            Player.Do(line);
        return _out.ToString();
    }

    protected static bool Active(string path) { return Player.Find(path).activeInHierarchy; }
    protected static string Text(string path) { return Player.Find(path).GetComponent<Text>().text; }
    protected static Sudoku_Cell_sprite Cell(int x, int y) { return Player.Find("Game/Board/Cell_" + x + "_" + y).GetComponent<Sudoku_Cell_sprite>(); }

    /// <summary>Opens a stage from the home screen, as the player does, and closes its help page.</summary>
    protected void Open(int level, int stage)
    {
        Do("click Home/Play\nclick Level/Level" + level + "\nclick Stage/Content/Stage" + stage + "\nclick Help/Close");
    }

    /// <summary>Writes the solution into the empty cells, leaving out the last `leave` of them.</summary>
    protected string Solve(int leave = 0)
    {
        string printed = "";
        int[,] solution = BF_Table.Instance.GetTblSudoku(Player.Find("Game").GetComponent<P3_PuzzleGM>()._dataIndex).solution;
        for (int y = 9; y >= 1; y--)
            for (int x = 9; x >= 1; x--)
                if (Cell(x, y)._editable && Cell(x, y)._num != solution[x - 1, y - 1])
                {
                    if (leave-- > 0)
                        continue;
                    printed += Do("call Game/Board/Cell_" + x + "_" + y + " CellSelected\nclick Game/Num" + solution[x - 1, y - 1]);
                }
        return printed;
    }
}
