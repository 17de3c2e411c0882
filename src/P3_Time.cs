/*
 * Runs the daily reward countdown kept in player data. A coroutine started in Start raises
 * OnCheckEverySecound once a second. This object's own handler lowers the remaining seconds by one
 * each tick and never goes below 0. When play data loads, the time elapsed since BF_App's quit
 * time, read through UnbiasedTime, is subtracted as well.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using EVVONEX;
using UnityEngine.UI;

public class P3_Time : MonoBehaviour
{
    public GameObject _rewardPop;
    public Text _debugtext;

    void Start()
    {
        StartCoroutine(SetCheckEverySecound());
    }

    void OnEnable()
    {
        EventManager.OnPlaydataLoaded += SpendTimeCheck;
        EventManager.OnCheckEverySecound += CheckEverySecound;
    }

    void OnDisable()
    {
        EventManager.OnPlaydataLoaded -= SpendTimeCheck;
        EventManager.OnCheckEverySecound -= CheckEverySecound;
    }

    public IEnumerator SetCheckEverySecound()
    {
        while (true)
        {
            EventManager.SetCheckEverySecound();
            yield return new WaitForSeconds(1f);
        }
    }

    void CheckEverySecound()
    {       
        if(BF_DataManager.Instance.playerData._daily_Reward_remain_time > 0)
        {
            // Math.Max matters for fractional remainders: 0.4 s left becomes 0 rather than -0.6.
            BF_DataManager.Instance.playerData._daily_Reward_remain_time = Math.Max(0, BF_DataManager.Instance.playerData._daily_Reward_remain_time - 1);
        }
    }

    void SpendTimeCheck()
    {
        DateTime _now = UnbiasedTime.Instance.Now();

        TimeSpan _spendTime = _now - BF_App.Instance._quitTime;       
        double totalTime = _spendTime.TotalSeconds;        

        // A current time earlier than the quit time gives a negative span, which is treated as no
        // time spent.
        if (totalTime > 0)
        {
            SpendTimeProc(totalTime);
        }
        else
        {
            SpendTimeProc(0);
        }

    }

    public void ResetDailyRewardTime()
    {
        // 86400 s is 24 hours. Item 1 is granted through ItemUse and the new countdown is saved.
        BF_DataManager.Instance.playerData._daily_Reward_remain_time = 86400;
        ItemManager.ItemUse(1);
        BF_DataManager.Instance.SavePlayerLocalData();
    }

    void SpendTimeProc(double spendTimeSec)
    {
        // Example: with 86400 s left, 3600 s away leaves 82800 s, while 90000 s away sets the
        // countdown to 0.
        if (spendTimeSec > BF_DataManager.Instance.playerData._daily_Reward_remain_time)
        {
            BF_DataManager.Instance.playerData._daily_Reward_remain_time = 0;
        }
        else
        {
            BF_DataManager.Instance.playerData._daily_Reward_remain_time -= spendTimeSec;
            _debugtext.text = BF_DataManager.Instance.playerData._daily_Reward_remain_time.ToString();
        }
    }

}
