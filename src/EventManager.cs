/*
 * A static publish-subscribe hub. Each delegate type pairs with a static event and a Set* method
 * that raises it, and raising an event with no subscribers does nothing. Components such as
 * Hint_manager subscribe in OnEnable and unsubscribe in OnDisable; a subscriber that never removes
 * its handler stays referenced by the static event and is still called after it is disabled.
 * Handlers run synchronously in subscription order inside the Set* call, so an exception in one
 * handler reaches the caller and skips the handlers after it. The events are static, so
 * subscriptions outlive any single scene.
 */
using UnityEngine;

public class EventManager : MonoBehaviour
{
	public delegate void PlaydataLoaded();
	public static event PlaydataLoaded OnPlaydataLoaded;
	public static void SetOnPlaydataLoaded()
	{
		// The null check is what lets a Set* method run safely before anything has subscribed;
		// invoking a null event would throw NullReferenceException.
		if (OnPlaydataLoaded != null) OnPlaydataLoaded();
	}

	public delegate void EscapePaused();
	public static event EscapePaused OnEscapePaused;
	public static void SetOnEscapePaused()
	{
		if (OnEscapePaused != null) OnEscapePaused();
	}

	public delegate void ResultBtn_LoadNext();
	public static event ResultBtn_LoadNext OnResultBtn_LoadNext;
	public static void SetResultBtn_LoadNext()
	{
		if (OnResultBtn_LoadNext != null) OnResultBtn_LoadNext();
	}

	public delegate void ResultBtn_Unlocking();
	public static event ResultBtn_Unlocking OnResultBtn_Unlocking;
	public static void SetOnResultBtn_Unlocking()
	{
		if (OnResultBtn_Unlocking != null) OnResultBtn_Unlocking();
	}

	public delegate void ClearStage();
	public static event ClearStage OnClearStage;
	public static void SetClearStage()
	{
		if (OnClearStage != null) OnClearStage();
	}

	public delegate void CloseWinPop();
	public static event CloseWinPop OnCloseWinPop;
	public static void SetCloseWinPop()
	{
		if (OnCloseWinPop != null) OnCloseWinPop();
	}
	
	public delegate void StageWin();
	public static event StageWin OnStageWin;
	public static void SetStageWin()
	{
		if (OnStageWin != null) OnStageWin();
	}

	public delegate void QuitStage();
	public static event QuitStage OnQuitStage;
	public static void SetQuitStage()
	{
		if (OnQuitStage != null) OnQuitStage();
	}

	public delegate void ResetStage();
	public static event ResetStage OnResetStage;
	public static void SetResetStage()
	{
		if (OnResetStage != null) OnResetStage();
	}

	/// <summary>
	/// The caller's position is passed unchanged to every subscriber.
	/// </summary>
	public delegate void ClickDots(Vector3 pos);
	public static event ClickDots OnClickDots;
	public static void SetClickDots(Vector3 pos)
	{
		if (OnClickDots != null) OnClickDots(pos);
	}

	public delegate void EditMode(bool isOn);
	public static event EditMode OnEditMode;
	public static void SetEditMode(bool isOn)
	{
		if (OnEditMode != null) OnEditMode(isOn);
	}

	public delegate void Hint(int n);
	public static event Hint OnHint;
	public static void SetHint(int n)
	{
		if (OnHint != null) OnHint(n);
	}

	public delegate void GetHint();
	public static event GetHint OnGetHint;
	public static void SetGetHint()
	{
		if (OnGetHint != null) OnGetHint();
	}

	public delegate void ChangedHint();
	public static event ChangedHint OnChangedHint;
	public static void SetChangedHint()
	{
		if (OnChangedHint != null) OnChangedHint();
	}

	public delegate void Ready();
	public static event Ready OnReady;
	public static void SetReady()
	{
		if (OnReady != null) OnReady();
	}
	
	/// <summary>
	/// Nothing here runs on a timer. The caller of SetCheckEverySecound decides how often this
	/// event fires.
	/// </summary>
	public delegate void CheckEverySecound();
	public static event CheckEverySecound OnCheckEverySecound;
	public static void SetCheckEverySecound()
	{
		if (OnCheckEverySecound != null) OnCheckEverySecound();
	}

	/// <summary>
	/// Carries the ID of the item that was used, so listeners can filter by ID.
	/// </summary>
	public delegate void UsedItemID(int id);
	public static event UsedItemID OnUsedItemID;
	public static void SetUsedItemID(int id)
	{
		if (OnUsedItemID != null) OnUsedItemID(id);
	}

	public delegate void SnapValue(int n);
	public static event SnapValue OnSnapValue;
	public static void SetSnapValue(int n)
	{
		if (OnSnapValue != null) OnSnapValue(n);
    }

	public delegate void UndoDrawLine(int pos);
	public static event UndoDrawLine OnUndoDrawLine;
	public static void SetUndoDrawLine(int pos)
	{
		if (OnUndoDrawLine != null) OnUndoDrawLine(pos);
    }
	
	public delegate void ChangeLanguage();
	public static event ChangeLanguage OnChangeLanguage;
	public static void SetChangeLanguage()
	{
		if (OnChangeLanguage != null) OnChangeLanguage();
    }

	public delegate void InputESC();
	public static event InputESC OnInputESC;
	public static void SetInputESC()
	{
		if (OnInputESC != null) OnInputESC();
    }

	/// <summary>
	/// Inside EventManager, the name StageReward refers to this delegate. Code outside the class
	/// that uses StageReward refers to a different type.
	/// </summary>
	public delegate void StageReward(int level, int n);
	public static event StageReward OnStageReward;
	public static void SetStageReward(int level, int n)
	{
		if (OnStageReward != null) OnStageReward(level, n);
	}

	public delegate void GPGSLogIn();
	public static event GPGSLogIn OnGPGSLogIn;
	public static void SetGPGSLogIn()
	{
		if (OnGPGSLogIn != null) OnGPGSLogIn();
	}


	/// <summary>
	/// Passes the cell's x and y, its blockID and the number, in that order, to every listener.
	/// </summary>
	public delegate void Sudoku_Selected(int x, int y, int blockID, int num);
	public static event Sudoku_Selected OnSudoku_Selected;
	public static void SetSudoku_Selected(int x, int y, int blockID, int num)
	{
		if (OnSudoku_Selected != null) OnSudoku_Selected(x, y, blockID, num);
	}

	public delegate void Sudoku_WriteNum(int x, int y, int blockID, int num);
	public static event Sudoku_WriteNum OnSudoku_WriteNum;
	/// <summary>
	/// Raises OnSudoku_WriteNum, so listeners must subscribe to that event even though this
	/// method's name says ChangeNum.
	/// </summary>
	public static void SetSudoku_ChangeNum(int x, int y, int blockID, int num)
	{
		if (OnSudoku_WriteNum != null) OnSudoku_WriteNum(x, y, blockID, num);
	}

	/// <summary>
	/// Unlike the select and write events, this one carries no blockID.
	/// </summary>
	public delegate void Sudoku_NoteNum(int x, int y, int num);
	public static event Sudoku_NoteNum OnSudoku_NoteNum;
	public static void SetSudoku_NoteNum(int x, int y, int num)
	{
		if (OnSudoku_NoteNum != null) OnSudoku_NoteNum(x, y, num);
	}

	public delegate void Sudoku_Hint(int x, int y);
	public static event Sudoku_Hint OnSudoku_Hint;
	public static void SetSudoku_Hint(int x, int y)
	{
		if (OnSudoku_Hint != null) OnSudoku_Hint(x, y);
	}

	public delegate void LoadStage(int id);
	public static event LoadStage OnLoadStage;
	public static void SetLoadStage(int id)
	{
		if (OnLoadStage != null) OnLoadStage(id);
	}

	public delegate void PutSudokuData(int id);
	public static event PutSudokuData OnPutSudokuData;
	public static void SetPutSudokuData(int id)
	{
		if (OnPutSudokuData != null) OnPutSudokuData(id);
	}

	public delegate void Sudoku_Pause(bool isPause);
	public static event Sudoku_Pause OnSudoku_Pause;
	public static void SetSudoku_Pause(bool isPause)
	{
		if (OnSudoku_Pause != null) OnSudoku_Pause(isPause);
	}

	public delegate void Sudoku_AddLife(int n);
	public static event Sudoku_AddLife OnSudoku_AddLife;
	public static void SetSudoku_AddLife(int n)
	{
		if (OnSudoku_AddLife != null) OnSudoku_AddLife(n);
	}

	public delegate void ESC_GotoStage();
	public static event ESC_GotoStage OnESC_GotoStage;
	public static void SetESC_GotoStage()
	{
		if (OnESC_GotoStage != null) OnESC_GotoStage();
	}
	

	public delegate void LevelUnlocked();
	public static event LevelUnlocked OnLevelUnlocked;
	/// <summary>
	/// Takes no arguments, so listeners must read the current unlock state themselves.
	/// </summary>
	public static void SetLevelUnlocked()
	{
		if (OnLevelUnlocked != null) OnLevelUnlocked();
	}
}
