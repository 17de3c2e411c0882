/*
 * Sprite-based Sudoku cell that loads its digit when EventManager raises OnPutSudokuData with a
 * puzzle index. It follows the same selection, write and note events as the UI cell, filtered by
 * its own coordinates. Given digits are drawn bold in _noteTextColor, and player digits in the
 * normal style with _editableTextColor. Materials mark the selected cell, its row, column and
 * block, and other cells holding the same digit. ErrorColor and RestoreColor let other code flag
 * and unflag mistakes, and Animator triggers drive the pause, resume and fade effects.
 */
using UnityEngine;

public class Sudoku_Cell_sprite : MonoBehaviour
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
    public Material _Cell_Near;
    public Material _Cell_Selected;
    public Material _Cell_Same;
    public Material _Cell_Error;

    [Header("[Text]")]
    public TextMesh _text;

    [Header("[Color]")]
    public Color32 _noteTextColor = new Color32(75, 75, 75, 255);
    public Color32 _editableTextColor = new Color32(40, 40, 40, 255);
    public Color32 _unEditableTextColor = new Color32(40, 40, 40, 255);
    public Color32 _hideTextColor = new Color32(40, 40, 40, 0);
    public Color32 _errorTextColor = new Color32(255, 0, 0, 255);

    public bool _editable;
    public bool _effectable;
    public GameObject[] _note = new GameObject[9];

    private void OnEnable() {
        EventManager.OnSudoku_Selected += ColorChange;
        EventManager.OnSudoku_WriteNum += WriteNum;
        EventManager.OnSudoku_NoteNum += NoteNum;

        EventManager.OnPutSudokuData += Load;
        EventManager.OnSudoku_Pause += Pause;
    }

    private void OnDisable() {
        EventManager.OnSudoku_Selected -= ColorChange;
        EventManager.OnSudoku_WriteNum -= WriteNum;
        EventManager.OnSudoku_NoteNum -= NoteNum;

        EventManager.OnPutSudokuData -= Load;
        EventManager.OnSudoku_Pause -= Pause;
    }

    /// <summary>
    /// The puzzle index comes from the event, and all notes are hidden afterwards so a newly loaded
    /// puzzle starts without leftover notes.
    /// </summary>
    private void Load(int index) {
        _num = EVVONEX.BF_Table.Instance.GetTblSudoku(index).puzzle[_x - 1, _y - 1];

        if (_num == 0)
        {
            ClearText();
            _editable = true;
        }
        else
        {
            PutNum2Text(_noteTextColor, true);
            _editable = false;
        }

        for (int i = 0; i < 9; i++)
        {
            _note[i].SetActive(false);
        }
    }

    /// <summary>
    /// 셀 자체를 클릭했을 때 이벤트
    /// </summary>
    public void CellSelected() {
        EventManager.SetSudoku_Selected(_x, _y, _blockID, _num);
    }

    /// <summary>
    /// The trigger names pause and resum must match the Animator controller's parameters exactly.
    /// </summary>
    public void Pause(bool isPause) {
        if (isPause)
        {
            GetComponent<Animator>().SetTrigger("pause");
        }
        else
        {
            GetComponent<Animator>().SetTrigger("resum");
        }
    }



    /// <summary>
    /// 같은 라인, 블럭은 색상을 바꾸고, 같은 숫자는 다른 색상으로 바꿔줌.
    /// </summary>
    private void ColorChange(int x, int y, int blockID, int num) {
        if (_x == x || _y == y || _blockID == blockID)
        {
            GetComponent<SpriteRenderer>().material = _Cell_Near;
        }
        else if (_num == num && num > 0)
        {
            GetComponent<SpriteRenderer>().material = _Cell_Same;
        }
        else
        {
            GetComponent<SpriteRenderer>().material = _cell_mat;
        }

        // This check runs last so the selected cell itself overrides the row, column and block
        // material.
        if (_x == x && _y == y)
        {
            GetComponent<SpriteRenderer>().material = _Cell_Selected;
        }
    }

    /// <summary>
    /// 메모 필드에 메모하는 함수.
    /// </summary>
    public void NoteNum(int x, int y, int num) {      
        // A num of 0 is ignored, and 1 to 9 toggle the matching note, which also clears any digit
        // in the cell.
        if (_x == x && _y == y && _editable && num > 0)
        {
            _num = 0;
            ClearText();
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
    /// This hides one note whether or not the cell is editable, and 0 is ignored.
    /// </summary>
    public void RemoveNoteNum(int num) {
        if (num > 0)
            _note[num - 1].SetActive(false);
    }

    public void FadeEffect() {
        GetComponent<Animator>().SetTrigger("fade");
    }

    /// <summary>
    /// 현재 셀에 숫자를 적고, 가까운 셀의 메모장 숫자 지우기
    /// </summary>
    public void WriteNum(int x, int y, int blockID, int num) {
        if (_x == x && _y == y && _num != num && _editable)
        {
            HideAllNote();

            _num = num;
            // WriteNum with 0 erases a held digit through this branch. Writing 5 into an empty
            // cell shows a plain 5 and repaints this cell as selected through ColorChange.
            if (num == 0) {
                ClearText();
            } else {
                PutNum2Text(_editableTextColor, false);
            }
            ColorChange(x, y, blockID, num);
        }
        else if (_x == x && _y == y && _num == num && _editable)
        {
            HideAllNote();

            _num = 0;
            ClearText();
        }
    }

    /// <summary>
    /// The text always takes _errorTextColor, and the background switches to _Cell_Error only when
    /// isInput is true.
    /// </summary>
    public void ErrorColor(bool isInput) {
        _text.color = _errorTextColor;

        if (isInput)
            GetComponent<SpriteRenderer>().material = _Cell_Error;
    }

    public void RestoreColor() {
        // Editable cells get their text colour back but keep their current material, for example
        // _Cell_Error. Given cells are also reset to _Cell_Near.
        if (_editable)
        {
            _text.color = _editableTextColor;
        }
        else
        {
            _text.color = _noteTextColor;
            GetComponent<SpriteRenderer>().material = _Cell_Near;
        }
    }

    /// <summary>
    /// 슷자를 textMesh로 넣기
    /// </summary>
    private void PutNum2Text(Color32 textColor, bool isBold) {
        _text.text = _num.ToString();
        _text.color = textColor;

        if (isBold)
            _text.fontStyle = FontStyle.Bold;
        else
            _text.fontStyle = FontStyle.Normal;
    }

    /// <summary>
    /// 숫자를 지우는 함수 indexNum -> text로.
    /// </summary>
    private void ClearText() {
        _text.text = string.Empty;
    }

    /// <summary>
    /// 현재 셀 메모 지우기.
    /// </summary>
    private void HideAllNote() {
        for (int i = 0; i < 9; i++)
        {
            _note[i].SetActive(false);
        }
    }

    /// <summary>
    /// Any collider entering this cell's trigger plays the same fade animation as FadeEffect.
    /// </summary>
    private void OnTriggerEnter(Collider other) {
        GetComponent<Animator>().SetTrigger("fade");
    }
}
