/*
 * Runs the puzzle game flow: loading a stage, refreshing the level, stage, hint and life labels,
 * and handling a win through stage rewards, the result popup and progress saving. Win starts
 * StageRewardPopup2, which either shows a pending reward popup or goes straight to ResultPopup. A
 * reward taken through the OnStageReward event also reaches ResultPopup, via GetStageReward.
 * ResultPopup advances the selected stage or level in BF_DataManager's player data and saves it,
 * then LoadNext turns that selection into a table data index and loads it. InitMenuBtn,
 * InitAttributes, RefreshTime and AddTouchListener are empty virtual hooks for derived games.
 */
using EVVONEX;
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Dradetix_PuzzleGM : MonoBehaviour
{
    public P3_StageRewardManager _stageRewardManager;

    [Header("[PopUp]")]
    public GameObject _resultPop;
    public GameObject _stageRewardPop;
    public GameObject _helpPop;
    public GameObject _commingSoonPop;
    public GameObject _freeHintPop;
    public GameObject _moreGamesPop;
    public GameObject _unLockingPop;

    [Header("[Text]")]
    public Text _curLevel;
    public Text _curStage;
    public Text _hintNumText;

    public Text _playtimeText;
    public Text _lifeText;

    [Header("[Effect]")]
    public ParticleSystem _clickEft;
    public GameObject _starEft;
    public GameObject _confettiEft;

    public Ray ray;
    public RaycastHit hit;

    [Header("[Setting]")]
    public int _stagelimit = 49;
    /// <summary>
    /// Highest level index; reaching the last stage here no longer advances the level.
    /// </summary>
    public int _levlelimit = 5;

    /// <summary>
    /// Table data index of the stage now loaded; Retry reloads it.
    /// </summary>
    public int _dataIndex;

    public int _playTime;
    public int _life;

    public int _curDataIndex;

    private void Awake()
    {
        AddTouchListener();
    }

    private void Start()
    {
        Dradetix_Popup.instance.ShowSub(_moreGamesPop);
    }

    /// <summary>
    /// Event handlers stay attached only while the object is enabled; OnDisable removes the same
    /// set.
    /// </summary>
    public virtual void OnEnable()
    {
        EventManager.OnStageReward += GetStageReward;
        EventManager.OnChangedHint += RefreshText;
        EventManager.OnCheckEverySecound += RefreshTime;
        EventManager.OnGPGSLogIn += ArchiveUpdate;
        EventManager.OnInputESC += HideEffect;
        EventManager.OnResultBtn_LoadNext += LoadNext;
        EventManager.OnResultBtn_Unlocking += UnlockingPop;
        EventManager.OnLoadStage += LoadStage;
    }

    public virtual void OnDisable()
    {
        EventManager.OnStageReward -= GetStageReward;
        EventManager.OnChangedHint -= RefreshText;
        EventManager.OnCheckEverySecound -= RefreshTime;
        EventManager.OnGPGSLogIn -= ArchiveUpdate;
        EventManager.OnInputESC -= HideEffect;
        EventManager.OnResultBtn_LoadNext -= LoadNext;
        EventManager.OnResultBtn_Unlocking -= UnlockingPop;
        EventManager.OnLoadStage -= LoadStage;
    }

    public void UnlockingPop()
    {
        HideEffect();
        Dradetix_Popup.instance.Show(_unLockingPop);
    }

    /// <summary>
    /// Empty here; derived classes override it to set up their menu buttons when a stage loads.
    /// </summary>
    public virtual void InitMenuBtn()
    {

    }

    /// <summary>
    /// Stage is shown one-based, so a _selectStage of 0 displays "1"; with no hints left the hint
    /// label shows "Free AD" instead of 0.
    /// </summary>
    public void RefreshText()
    {
        int i = BF_DataManager.Instance.playerData._selectlevel;
        int j = BF_DataManager.Instance.playerData._selectStage+1;

        _curLevel.text = "Lv " + BF_DataManager.Instance.playerData._levelInfo[i].LevelID;
        _curStage.text = j.ToString();

        if (BF_DataManager.Instance.playerData._hintsNum == 0)
        {
            _hintNumText.text = "Free AD";
        }
        else
        {
            _hintNumText.text = BF_DataManager.Instance.playerData._hintsNum.ToString();
        }
        _lifeText.text = _life.ToString();
    }

    /// <summary>
    /// Empty hook run on every OnCheckEverySecound event; derived classes use it to update the play
    /// time.
    /// </summary>
    public virtual void RefreshTime()
    {
    }

    public void HideEffect()
    {
        _starEft.SetActive(false);
        _confettiEft.SetActive(false);
    }

    /// <summary>
    /// Handles OnStageReward: applies the reward item, marks it Used so StageRewardPopup2 skips it
    /// next time, refreshes the labels through SetChangedHint, then shows the result after a short
    /// delay.
    /// </summary>
    public void GetStageReward(int level, int i)
    {
        ItemManager.ItemUse(BF_DataManager.Instance.playerData._stage_reward[level, i].ID1);
        BF_DataManager.Instance.playerData._stage_reward[level, i].Used = true;
        EventManager.SetChangedHint();

        StartCoroutine(ResultPopup(0.125f));
    }

    /// <summary>
    /// Progress is updated and saved before the delay, so the popup shows the already-advanced
    /// state.
    /// </summary>
    public IEnumerator ResultPopup(float time)
    {
        int level= BF_DataManager.Instance.playerData._selectlevel;

        // Last stage of a level: move to the next level, or at the final level only record the
        // level as fully unlocked.
        if (BF_DataManager.Instance.playerData._selectStage == _stagelimit)
        {
            if(BF_DataManager.Instance.playerData._selectlevel < _levlelimit)
            {
                // Reports the level's achievement once, before the selected level is advanced.
                ArchiveCheck(BF_DataManager.Instance.playerData._selectlevel);

                BF_DataManager.Instance.playerData._selectlevel++;
                BF_DataManager.Instance.playerData._selectStage = 0;
                BF_DataManager.Instance.playerData._levelInfo[level].unLockedStageNum = _stagelimit + 1;

                // With level 2 just finished, level 3 is opened if still locked and the result
                // popup gets the level-clear button; otherwise it gets the load-next button.
                if(BF_DataManager.Instance.playerData._levelInfo[level + 1].islock)
                {
                    BF_DataManager.Instance.playerData._levelInfo[level + 1].islock = false;
                    _resultPop.GetComponent<ResultPop_Manager>().SetBtn_LoadLevelClear();
                }
                else
                {
                    _resultPop.GetComponent<ResultPop_Manager>().SetBtn_LoadNext();
                }
            }
            else if(BF_DataManager.Instance.playerData._selectlevel == _levlelimit)
            {
                BF_DataManager.Instance.playerData._levelInfo[level].unLockedStageNum = 50;
            }
        }
        else
        {
            // Unlocks the next stage only when the cleared stage is the newest unlocked one:
            // unLockedStageNum 3 with stage 3 cleared gives 4, while replaying stage 1 leaves it
            // at 3.
            if(BF_DataManager.Instance.playerData._levelInfo[level].unLockedStageNum < _stagelimit)
            {
                if (BF_DataManager.Instance.playerData._selectStage == BF_DataManager.Instance.playerData._levelInfo[level].unLockedStageNum)
                {
                    BF_DataManager.Instance.playerData._levelInfo[level].unLockedStageNum++;
                }
            }

            BF_DataManager.Instance.playerData._selectStage++;
            _resultPop.GetComponent<ResultPop_Manager>().SetBtn_LoadNext();
        }

        BF_DataManager.Instance.SavePlayerLocalData();
        yield return new WaitForSeconds(time);
        Dradetix_Popup.instance.Show(_resultPop);
        _starEft.GetComponent<starFxController>().Reset();
        _starEft.SetActive(true);
        _confettiEft.SetActive(true);
    }

    /// <summary>
    /// Runs after a Google Play sign-in and re-reports achievements for every fully unlocked level,
    /// skipping the pass when offline.
    /// </summary>
    public void ArchiveUpdate()
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            return;
        }

        for (int i = 0; i < 5; i++) 
        {
            if (BF_DataManager.Instance.playerData._levelInfo[i].unLockedStageNum == 50)
            {
                // The achievement table is one-based, so level index i reads row i+1.
                StartCoroutine(ArchiveCheck(0.5f, BF_Table.Instance.GetTblGPGS(i+1).gpgsID));
            }
        }
    }

    public IEnumerator ArchiveCheck(float time, string id)
    {
        yield return new WaitForSeconds(time);
        GPGS.Instance.UnlockAchievement(id);
    }

    /// <summary>
    /// The isArcheved flag keeps an achievement from being reported again for the same level.
    /// </summary>
    public void ArchiveCheck(int level)
    {
        if(level >= 5)
        {
            return;
        }

        if (BF_DataManager.Instance.playerData._levelInfo[level].isArcheved == false)
        {
            GPGS.Instance.UnlockAchievement(BF_Table.Instance.GetTblGPGS(level+1).gpgsID);
            BF_DataManager.Instance.playerData._levelInfo[level].isArcheved = true;
        }
    }

    /// <summary>
    /// Uses the selection already advanced by ResultPopup, so this loads the following stage.
    /// </summary>
    public virtual void LoadNext()
    {
        HideEffect();

        LoadStage(GetDataindex());
        EventManager.SetCloseWinPop();
    }

    /// <summary>
    /// RefreshText comes last so the labels show the player data and _life after the stage has been
    /// set up.
    /// </summary>
    public virtual void LoadStage(int n)
    {
        _dataIndex = n;
        InitMenuBtn();
        PopUp_Manager.Instance._menu = Menu.Depth3_game;
        InitAttributes(n);
        RefreshText();
    }

    public virtual void Retry()
    {
        LoadStage(_dataIndex);
    }

    public virtual void InitAttributes(int n)
    {

    }

    /// <summary>
    /// Maps the selected level and stage to a data index through the level table's stage list.
    /// </summary>
    public int GetDataindex()
    {
        int level = BF_DataManager.Instance.playerData._selectlevel;
        int stage = BF_DataManager.Instance.playerData._selectStage;

        int num = BF_DataManager.Instance.playerData._levelInfo[level].unLockedStageNum;

        // Only on the final stage of the final level, once it is unlocked, the coming-soon popup
        // appears, but the index is still returned.
        if (level == _levlelimit && stage+1 == num && stage == _stagelimit)
        {
            Dradetix_Popup.instance.Show(_commingSoonPop);
        }

        return BF_Table.Instance.GetTblLevel(level).stage[stage];
    }

    public virtual void Win()
    {
        Dradetix_SoundManager.instance.SuccessSnd();
        StartCoroutine(StageRewardPopup2(1.5f));
    }

    /// <summary>
    /// Checks the five reward slots of the current level; the first unused reward for this stage is
    /// passed to the reward manager and shown after the delay, otherwise the result popup follows
    /// instead.
    /// </summary>
    public IEnumerator StageRewardPopup2(float time)
    {
        int level = BF_DataManager.Instance.playerData._selectlevel;
        int stage = BF_DataManager.Instance.playerData._selectStage;

        var notResulpop = 0;
        EventManager.SetClearStage();
        for (int i = 0; i < 5; i++)
        {
            if (BF_DataManager.Instance.playerData._stage_reward[level, i].stg == stage 
                && !BF_DataManager.Instance.playerData._stage_reward[level, i].Used)
            {
                _stageRewardManager._n = i;
                _stageRewardManager._level = level;

                yield return new WaitForSeconds(time);
                Dradetix_Popup.instance.Show(_stageRewardPop);
                notResulpop = 1;
                break;
            }
        }

        if(notResulpop == 0)
        {
            StartCoroutine(ResultPopup(1.5f));
        }
    }

    public Vector3 Screen2World(Vector3 pos)
    {
        // Uses the camera's negated z as the depth; a camera at z -10 gives depth 10, which lands
        // on the z = 0 plane when the camera looks along +z.
        Vector3 aScreenPos = new Vector3(pos.x, pos.y, -Camera.main.transform.position.z);
        return Camera.main.ScreenToWorldPoint(aScreenPos);
    }

    /// <summary>
    /// Empty here; Awake calls it so derived classes can hook up touch input.
    /// </summary>
    public virtual void AddTouchListener()
    {

    }
}
