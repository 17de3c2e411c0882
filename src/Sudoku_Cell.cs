/*
 * Shows one cell of a Sudoku grid with a UI Text and Image, filled on Start from the puzzle grid
 * of table entry 1 in BF_Table. While enabled, each cell listens to EventManager's selection,
 * write and note events. Every cell receives every event, but it writes or notes only when the
 * event's coordinates match its own, while all cells recolour. Clicking calls CellSelected, which
 * broadcasts this cell's position, block and digit so the whole board repaints.
 */
using UnityEngine;
using UnityEngine.UI;

public class Sudoku_Cell : MonoBehaviour
{
    [Header("[Position]")]
    public int _x;
    public int _y;

    [Header("[BlockID]")]
    public int _blockID;

    [Header("[Num]")]
    public int _num;

    [Header("[Material]")]
    public Material _cell_mat;
    public Material _Cell_Selected;
    public Material _Cell_Same;

    [Header("[Text]")]
    public Text _text;

    /// <summary>
    /// This is true only for cells that are empty in the loaded puzzle, so given digits can't be
    /// overwritten or noted.
    /// </summary>
    public bool _editable;
    /// <summary>
    /// There are nine note objects: index 0 holds digit 1, through index 8 for digit 9.
    /// </summary>
    public GameObject[] _note = new GameObject[9];

    private void Start() {
        Load(1);
    }

    private void OnEnable() {
        EventManager.OnSudoku_Selected += ColorChange;
        EventManager.OnSudoku_WriteNum += WriteNum;
        EventManager.OnSudoku_NoteNum += NoteNum;
    }

    private void OnDisable() {
        EventManager.OnSudoku_Selected -= ColorChange;
        EventManager.OnSudoku_WriteNum -= WriteNum;
        EventManager.OnSudoku_NoteNum -= NoteNum;
    }

    private void Load(int index) {
        // Cell coordinates are 1-based, so the cell at _x 1, _y 1 reads puzzle[0, 0], and a 0 in
        // the grid gives an empty, editable cell.
        _num = EVVONEX.BF_Table.Instance.GetTblSudoku(1).puzzle[_x - 1, _y - 1];

        if (_num == 0)
        {
            ClearText();
            _editable = true;
        }
        else
        {
            PutNum2Text(87, 79, 72);
            _editable = false;
        }       
    }

    /// <summary>
    /// 셀 자체를 클릭했을 때 이벤트
    /// </summary>
    public void CellSelected() {
        EventManager.SetSudoku_Selected(_x, _y, _blockID, _num);
    }

    /// <summary>
    /// 같은 라인, 블럭은 색상을 바꾸고, 같은 숫자는 다른 색상으로 바꿔줌.
    /// </summary>
    private void ColorChange(int x, int y, int blockID, int num) {
        // The selected cell passes all three tests, so it gets the same material as its row,
        // column and block. The num > 0 test stops an empty selection from highlighting every
        // other empty cell.
        if (_x == x || _y == y || _blockID == blockID)
        {
            GetComponent<Image>().material = _Cell_Selected;
        }
        else if (_num == num && num > 0)
        {
            GetComponent<Image>().material = _Cell_Same;
        }
        else
        {
            GetComponent<Image>().material = _cell_mat;
        }
    }

    /// <summary>
    /// 메모 필드에 메모하는 함수.
    /// </summary>
    public void NoteNum(int x, int y, int num) {
        if (_x == x && _y == y && _editable)
        {
            // A cell shows either a digit or notes, so a note clears the digit as well.
            _num = 0;
            ClearText();
            // num must be 1 to 9 because it indexes _note directly, and each call toggles that one
            // note.
            if (_note[num - 1].active)
            {
                _note[num - 1].SetActive(false);
            }
            else
            {
                _note[num - 1].SetActive(true);
            }
        }
    }

    /// <summary>
    /// 현재 셀에 숫자를 적고, 가까운 셀의 메모장 숫자 지우기
    /// </summary>
    public void WriteNum(int x, int y, int blockID, int num) {
        // Writing the digit the cell already holds clears it, so sending 5 twice leaves the cell
        // empty with no notes.
        if (_x == x && _y == y && _num != num && _editable)
        {
            HideAllNote();

            _num = num;
            PutNum2Text(64, 93, 150);
        }
        else if (_x == x && _y == y && _num == num && _editable)
        {
            HideAllNote();

            _num = 0;
            ClearText();
        }
    }

    private void PutNum2Text(byte r, byte g, byte b) {
        _text.text = _num.ToString();
        _text.color = new Color32(r, g, b, 255);
    }

    /// <summary>
    /// 숫자를 지우는 함수 indexNum -> text로 
    /// </summary>
    private void ClearText() {
        _text.text = string.Empty;
    }

    private void HideAllNote() {
        // This assumes _note has all nine entries assigned.
        for (int i = 0; i < 9; i++)
        {
            _note[i].SetActive(false);
        }
    }
}
