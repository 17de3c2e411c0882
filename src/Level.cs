/*
 * Drives one level button on the level-select screen. ReFresh draws the title and background from
 * the tables. If the player's LevelInfo is locked, it shows the lock overlay and a click opens the
 * shop for this level. If unlocked, it shows the stage count and a click opens the stage window.
 * It redraws on enable once data is initialized and whenever OnLevelUnlocked fires, and
 * unsubscribes on disable.
 */
using UnityEngine;
using UnityEngine.UI;
using EVVONEX;

public class Level : MonoBehaviour
{
    public Text _title, _stage;
    public int _levelID;   
    public Button _levelBtn;
    public GameObject _lockImg;
    public GameObject _shopWnd;
    public GameObject _stageWnd;
    public Image _bgImg;
    private int _lang;
    public int _shopID;
    public int  _titleStringID;

  
    void OnEnable()
    {
        _lang = BF_App.Instance.LoadLanguage();

        if (BF_DataManager.Instance.bInit)
        {
            ReFresh();
        }

        EventManager.OnLevelUnlocked += ReFresh;

    }

    void OnDisable()
    {
        EventManager.OnLevelUnlocked -= ReFresh;
    }
    
    void LoadStage()
    {
        // _selectlevel takes the same index used for _levelInfo. _menu is set so that Escape in
        // PopUp_Manager steps back to the level list.
        BF_DataManager.Instance.playerData._selectlevel = _levelID;
        Dradetix_Popup.instance.Show(_stageWnd);
        PopUp_Manager.Instance._menu = Menu.Depth2_stage;
        Dradetix_SoundManager.instance.ClickSnd();
    }

    void BuyLevel()
    {        
        // Hands the shop its level index, shop entry and this button object before the sub popup
        // opens, because the shop refreshes on enable.
        _shopWnd.GetComponent<P3_Shop>()._levelID = _levelID;
        _shopWnd.GetComponent<P3_Shop>()._ShopID = _shopID;
        _shopWnd.GetComponent<P3_Shop>()._selectedLevel = this.gameObject;
        Dradetix_SoundManager.instance.ClickSnd();
        Dradetix_Popup.instance.ShowSub(_shopWnd);
    }

    /// <summary>
    /// Unlocks the given level index in memory and redraws this button only.
    /// </summary>
    public void BuyedLevel(int levelID)
    {
        BF_DataManager.Instance.playerData._levelInfo[levelID].islock = false;
        ReFresh();
    }

    public void ReFresh()
    {
        _title.text = BF_Table.Instance.GetTblStringCommon(_titleStringID).language[_lang].str;
        _bgImg.color = BF_Table.Instance.GetTblLevel(_levelID).bgColor;

        if (BF_DataManager.Instance.playerData._levelInfo[_levelID].islock)
        {
            _lockImg.gameObject.SetActive(true);
            // Removing before adding keeps repeated refreshes from stacking duplicate BuyLevel
            // listeners on the button.
            _levelBtn.onClick.RemoveListener(BuyLevel);
            _levelBtn.onClick.AddListener(this.BuyLevel);            
        }
        else
        {
            _lockImg.gameObject.SetActive(false);
            // Example: unLockedStageNum 4 with a table numofStage of 30 shows "4 / 30".
            _stage.text = BF_DataManager.Instance.playerData._levelInfo[_levelID].unLockedStageNum.ToString() + " / " +  BF_Table.Instance.GetTblLevel(_levelID).numofStage.ToString();           
            // Once a level is unlocked the buy handler is dropped, so a click only opens the stage
            // window.
            _levelBtn.onClick.RemoveListener(BuyLevel);
            _levelBtn.onClick.RemoveListener(LoadStage);
            _levelBtn.onClick.AddListener(LoadStage);
        }
    }

}
