/*
 * Serializable records kept in PlayerData's arrays. They hold per-level lock state and stage
 * progress, per-level stage rewards with a used flag, and help entries with a used flag. Each
 * constructor sets the not-yet-earned defaults.
 */
using System;

[Serializable]
public class LevelInfo
{
    public int LevelID;
    public bool islock;
    public int unLockedStageNum;    
    public bool isArcheved;              

    public LevelInfo()
    {
        this.islock = true;
        this.unLockedStageNum = 0;
    }
}

[Serializable]
public class StageReward
{
    public int lv;  //레벨
    public int stg; //스테이지
    public bool Used;  //사용여부    
    public int ID1;  //보상 아이템1 ID

    public StageReward()
    {
        this.Used = false;       
    }
}

[Serializable]
public class HelpInfo
{
    public int level;
    public int stage;
    public bool isUsed;
    public int resource;

    public HelpInfo()
    {
        this.isUsed = false;
    }
}
