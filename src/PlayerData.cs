/*
 * Serializable save state for the player. The constructor builds the defaults: 20 levels with
 * 1-based LevelID and the first three unlocked, a 20 by 5 grid of stage rewards, and three help
 * entries for stages 1 to 3 of level 0. It also sets hints to 0, the no-ads flag to true and a
 * full 86400-second daily reward countdown. initData then copies each reward's stage and item IDs
 * from the level table, but only when the tables are complete.
 */
using System;
using EVVONEX;

[Serializable]
public class PlayerData : IUserData
{
  
    public int _selectlevel;
    public int _selectStage;
    public int _hintsNum;
    public bool _noADs;
    public double _daily_Reward_remain_time;
    public DateTime _quitTime;

    /// <summary>
    /// These two counts size _levelInfo and _stage_reward in the constructor, and the loops in
    /// initData use the same bounds.
    /// </summary>
    public int _numofLevel = 20; //개발자모드에 있는 레벨 순서는 실제 보여지는 순서 - 1
    public int _num_Stag_Reward_Inlevel = 5;

    public LevelInfo[] _levelInfo;
    public StageReward[,] _stage_reward;
    public HelpInfo[] _helpInfo;

    public PlayerData()
    {
        _noADs = true;
        _levelInfo = new LevelInfo[_numofLevel];
        for (int i = 0; i < _numofLevel; i++)
        {
            _levelInfo[i] = new LevelInfo();
            _levelInfo[i].LevelID = i + 1;           
        }

        // Entries 0 to 2 start unlocked; all later entries keep LevelInfo's locked default.
        _levelInfo[0].islock = false;
        _levelInfo[0].unLockedStageNum = 0;
        _levelInfo[1].islock = false;
        _levelInfo[1].unLockedStageNum = 0;  
		_levelInfo[2].islock = false;
        _levelInfo[2].unLockedStageNum = 0;

        _selectlevel = 0;    
        _selectStage = 0;
        _hintsNum = 0;
        _daily_Reward_remain_time = 86400;
        
        _stage_reward = new StageReward[_numofLevel, _num_Stag_Reward_Inlevel];
        for (int i = 0; i < _numofLevel; i++)
        {
            for(int j = 0; j < _num_Stag_Reward_Inlevel; j++)
            {
                _stage_reward[i, j] = new StageReward();
            }

        }

        _helpInfo = new HelpInfo[3];
        _helpInfo[0] = new HelpInfo();
        _helpInfo[1] = new HelpInfo();
        _helpInfo[2] = new HelpInfo();
        _helpInfo[0].level = 0;
        _helpInfo[0].stage = 1;
        _helpInfo[0].resource = 1;
        _helpInfo[1].level = 0;
        _helpInfo[1].stage = 2;
        _helpInfo[1].resource = 1;
        _helpInfo[2].level = 0;
        _helpInfo[2].stage = 3;
        _helpInfo[2].resource = 1;

        initData();
    }

    void initData()
    {
        // If the tables are not yet loaded, every reward keeps lv, stg and ID1 at 0.
        if (BF_Table.Instance.IsTableComplete())
        {
            for (int i = 0; i < _numofLevel; i++)
            {
                for (int j = 0; j < _num_Stag_Reward_Inlevel; j++)
                {
                    _stage_reward[i, j].lv = i;
                    _stage_reward[i, j].stg = BF_Table.Instance.GetTblLevel(i).stageReward[j].stg;
                    _stage_reward[i, j].ID1 = BF_Table.Instance.GetTblLevel(i).stageReward[j].ID1;

                }

            }


        }

        // _quitTime starts at the moment the data is created.
        _quitTime = DateTime.Now;
    }


}
