using System.Collections.Generic;
using UnityEngine;
using EVVONEX;

/// <summary>
/// Sudoku game flow: loads a stage's puzzle into the board, writes digits, notes and hints into the
/// selected cell, marks clashes, counts the play time and calls Win once the board is solved.
/// </summary>
public class P3_PuzzleGM : Dradetix_PuzzleGM
{
    public Sudoku_Cell_sprite[] _cells;
    public bool _isNote;
    public bool _isPause;

    private bool _isPlaying;
    private Sudoku_Cell_sprite _selected;
    private List<Sudoku_Cell_sprite> _errorCells = new List<Sudoku_Cell_sprite>();

    public override void OnEnable()
    {
        base.OnEnable();
        EventManager.OnSudoku_Selected += Selected;
        EventManager.OnSudoku_AddLife += AddLife;
        EventManager.OnESC_GotoStage += GotoStage;
        EventManager.OnCloseWinPop += CloseWinPop;
    }

    public override void OnDisable()
    {
        base.OnDisable();
        EventManager.OnSudoku_Selected -= Selected;
        EventManager.OnSudoku_AddLife -= AddLife;
        EventManager.OnESC_GotoStage -= GotoStage;
        EventManager.OnCloseWinPop -= CloseWinPop;
    }

    /// <summary>
    /// Every cell loads puzzle n; the help page of this stage opens the first time it is played.
    /// </summary>
    public override void InitAttributes(int n)
    {
        EventManager.SetPutSudokuData(n);
        _selected = null;
        _errorCells.Clear();
        _playTime = 0;
        _isPause = false;
        _isPlaying = true;

        PlayerData data = BF_DataManager.Instance.playerData;
        for (int i = 0; i < data._helpInfo.Length; i++)
        {
            // HelpInfo counts stages from 1, as the player does.
            if (data._helpInfo[i].level == data._selectlevel && data._helpInfo[i].stage == data._selectStage + 1 && !data._helpInfo[i].isUsed)
            {
                _helpPop.GetComponent<P3_HelpManager>()._index = i;
                Dradetix_Popup.instance.ShowSub(_helpPop);
                data._helpInfo[i].isUsed = true;
                BF_DataManager.Instance.SavePlayerLocalData();
            }
        }
    }

    public override void RefreshTime()
    {
        if (!_isPlaying || _isPause)
            return;

        _playTime++;
        _playtimeText.text = string.Format("{0:00}:{1:00}", _playTime / 60, _playTime % 60);
    }

    void Selected(int x, int y, int blockID, int num)
    {
        _selected = System.Array.Find(_cells, c => c._x == x && c._y == y);
    }

    /// <summary>
    /// A digit button: 1 to 9 writes that digit, or its note in note mode; 0 erases the cell.
    /// </summary>
    public void InputNum(int num)
    {
        if (_selected == null)
            return;

        if (_isNote)
            EventManager.SetSudoku_NoteNum(_selected._x, _selected._y, num);
        else
            WriteNum(num);
    }

    public void SwitchNote()
    {
        _isNote = !_isNote;
    }

    /// <summary>
    /// A hint writes the solution into the selected editable cell; with none left the free hint
    /// popup opens.
    /// </summary>
    public void UseHint()
    {
        if (BF_DataManager.Instance.playerData._hintsNum == 0)
        {
            Dradetix_Popup.instance.ShowSub(_freeHintPop);
            return;
        }

        if (_selected == null || !_selected._editable || _selected._num == Solution(_selected))
            return;

        BF_DataManager.Instance.playerData._hintsNum--;
        EventManager.SetChangedHint();
        BF_DataManager.Instance.SavePlayerLocalData();
        WriteNum(Solution(_selected));
    }

    public void Pause(bool isPause)
    {
        _isPause = isPause;
        EventManager.SetSudoku_Pause(isPause);
    }

    /// <summary>
    /// Writes into the selected cell, then marks the digits that clash with it, takes its digit
    /// off the notes of its row, column and block, and wins when the board equals the solution.
    /// </summary>
    void WriteNum(int num)
    {
        Sudoku_Cell_sprite cell = _selected;
        EventManager.SetSudoku_ChangeNum(cell._x, cell._y, cell._blockID, num);
        if (!cell._editable)
            return;

        foreach (Sudoku_Cell_sprite c in _errorCells)
            c.RestoreColor();
        _errorCells.Clear();

        foreach (Sudoku_Cell_sprite c in _cells)
        {
            if (c == cell || (c._x != cell._x && c._y != cell._y && c._blockID != cell._blockID))
                continue;

            c.RemoveNoteNum(cell._num);
            if (cell._num > 0 && c._num == cell._num)
            {
                c.ErrorColor(false);
                _errorCells.Add(c);
            }
        }

        if (_errorCells.Count > 0)
        {
            cell.ErrorColor(true);
            _errorCells.Add(cell);
        }

        if (!_isPlaying || System.Array.Exists(_cells, c => c._num != Solution(c)))
            return;

        _isPlaying = false;
        Win();
    }

    int Solution(Sudoku_Cell_sprite cell)
    {
        return BF_Table.Instance.GetTblSudoku(_dataIndex).solution[cell._x - 1, cell._y - 1];
    }

    void AddLife(int n)
    {
        _life += n;
        RefreshText();
    }

    void GotoStage()
    {
        _isPlaying = false;
        EventManager.SetQuitStage();
        PopUp_Manager.Instance.Go_Depth2_StageBtn();
    }

    void CloseWinPop()
    {
        _resultPop.SetActive(false);
    }
}
