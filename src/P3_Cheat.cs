/*
 * Debug panel that edits player data directly. It adds hints, unlocks a level with a chosen stage
 * count, clears saved data and shows the daily reward countdown. The countdown text is redrawn on
 * each OnCheckEverySecound tick while the panel is enabled. The value itself is lowered by
 * P3_Time.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class P3_Cheat : MonoBehaviour
{
    public InputField _hintNum;
    public InputField _unlockLevel;
    public InputField _unlockStage;
    public Button _btnReset;
    public Button _btnHint;
    public Button _btnUnlockStage;
    public Text _remainingTimeText;

    void Awake()
    {
        _btnHint = _btnHint.gameObject.GetComponent<Button>();
        _btnHint.onClick.AddListener(ChangeHint);
        _btnUnlockStage = _btnUnlockStage.gameObject.GetComponent<Button>();
        _btnUnlockStage.onClick.AddListener(UnLockAllStage);
    }

    void Start()
    {
        _remainingTimeText.text = EVVONEX.BF_DataManager.Instance.playerData._daily_Reward_remain_time.ToString();
    }

    void OnEnable()
    {
        EventManager.OnCheckEverySecound += Refresh;
    }

    void OnDisable()
    {
        EventManager.OnCheckEverySecound -= Refresh;
    }

    void Refresh()
    {
        // The raw seconds are written first and replaced by formatted text only when positive, so
        // at 0 the plain number stays.
        double totalTime = EVVONEX.BF_DataManager.Instance.playerData._daily_Reward_remain_time;
        _remainingTimeText.text = EVVONEX.BF_DataManager.Instance.playerData._daily_Reward_remain_time.ToString();

        if (totalTime > 0)
        {
            // Format and display the TimeSpan value.
            TimeSpan ts = TimeSpan.FromSeconds(totalTime);

            if (totalTime > 3600)
            {
                // Over an hour the text shows hours, minutes and seconds, so 3700 s gives
                // "01:01:40". Otherwise only minutes and seconds are shown, so 125 s gives
                // "02:05".
                _remainingTimeText.text = string.Format("{0:00}:{1:00}:{2:00}", ts.Hours, ts.Minutes, ts.Seconds);
            }
            else
            {
                _remainingTimeText.text = string.Format("{0:00}:{1:00}", ts.Minutes, ts.Seconds);

            }
        }
    }

    public void OpenKeyboard()
    {
        TouchScreenKeyboard.Open("", TouchScreenKeyboardType.Default, false, false, true);
    }

    public void ResetData()
    {
        EVVONEX.BF_DataManager.Instance.ClearPlayerLocalData();
    }

    public void ChangeHint()
    {
        // Int32.Parse throws on empty or non-numeric text, so in that case no hints are added.
        int hint = Int32.Parse(_hintNum.text);
        EVVONEX.BF_DataManager.Instance.playerData._hintsNum += hint;
        EventManager.SetChangedHint();
    }

    public void UnLockAllStage()
    {        
        int level = Int32.Parse(_unlockLevel.text);
        int stage = Int32.Parse(_unlockStage.text);

        // The level is entered 1-based and clamped to 1..10 before it indexes _levelInfo with
        // level - 1. The stage is clamped to 0..50.
        if (level < 1)
        {
            level = 1;
        }
        else if (level > 9)
        {
            level = 10;
        }


        if (stage < 0)
        {
            stage = 0;
        }
        else if(stage > 50)
        {
            stage = 50;
        }
                
        EVVONEX.BF_DataManager.Instance.playerData._levelInfo[level - 1].unLockedStageNum = stage;
        EventManager.SetChangedHint();
        EVVONEX.BF_DataManager.Instance.playerData._levelInfo[level - 1].islock = false;
        
    }

    public void EraseAll()
    {


    }

}
