/*
 * Drives one stage button in a stage list. ReFresh sets the button's number and the level's
 * background color, then compares its 1-based stage number with the selected level's unlocked
 * count to show it as cleared, playable or locked. Clicking stores the zero-based stage index,
 * raises the load event with the stage data ID, hides the popup and plays a click sound.
 */
using UnityEngine;
using UnityEngine.UI;
using EVVONEX;

public class Stage : MonoBehaviour
{
    public Text _stageNum;
	public int _stageDataID;
	public int _StageNum;
	public Button _stageBtn;
	public GameObject _lockBtn;
	public Image _starImg;
	public Image _bgImg;
	public GameObject _hintImg;
	public bool _isShowHint;
	public Color32 _clearedColor = new Color32(255, 255, 255, 255); 
	public Color32 _tryAbleColor = new Color32(32, 32, 32, 255);
	
	void Awake ()
	{
		_stageBtn.onClick.AddListener(LoadStage);
	}

	void OnEnable()
	{
		if(BF_DataManager.Instance.bInit)
			ReFresh();
	}
	void LoadStage()
	{
		BF_DataManager.Instance.playerData._selectStage = _StageNum - 1;
		EventManager.SetLoadStage(_stageDataID);

		Dradetix_Popup.instance.Hide();
		Dradetix_SoundManager.instance.ClickSnd();
	}

	public void ReFresh()
	{
		int level = BF_DataManager.Instance.playerData._selectlevel;
	
		_stageNum.text = _StageNum.ToString();
		_bgImg.color = BF_Table.Instance.GetTblLevel(level).bgColor;

		//현재 스테이지의 번호들과 플레이어가 마지막으로 클리어한 스테이지의 번호를 비교
		if (_StageNum <= BF_DataManager.Instance.playerData._levelInfo[level].unLockedStageNum)
        {
			_starImg.color = _clearedColor;
			_lockBtn.gameObject.SetActive(false);
			_stageBtn.enabled=true;
			_hintImg.transform.gameObject.SetActive(false);	
		}
        //stagenum+1 = 다음꺼 열
        else if(_StageNum == BF_DataManager.Instance.playerData._levelInfo[level].unLockedStageNum + 1)
        {
			_starImg.color = _tryAbleColor;
			_lockBtn.gameObject.SetActive(false);
			_stageBtn.enabled=true;

			_hintImg.transform.gameObject.SetActive(_isShowHint);
		}
		else
		{
			//잠김 풀리기 전 
			_lockBtn.gameObject.SetActive(true);
			_stageBtn.enabled=false;

			_hintImg.transform.gameObject.SetActive(_isShowHint);
		}
    }
}
