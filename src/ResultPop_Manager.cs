/*
 * Result popup that shows a random line from the common string table. Its next button is bound to
 * one of two events, chosen by the SetBtn methods.
 */
using UnityEngine;
using UnityEngine.UI;
using EVVONEX;

public class ResultPop_Manager : MonoBehaviour
{
    public Text _resultText;
    public GameObject _starEft;

    private int _lang;
    public Button _nextBtn;
	public int[] _resultStringID = new int[3];
    
    void Awake()
    {
        // Awake binds LoadNext as the default handler.
        _nextBtn.onClick.AddListener(LoadNext);
    }

    public void SetBtn_LoadNext()
    {
        // Removing both handlers first leaves the button with only the one chosen, however often
        // these are called.
        _nextBtn.onClick.RemoveListener(LoadNext);
        _nextBtn.onClick.RemoveListener(LoadLevelClear);

        _nextBtn.onClick.AddListener(LoadNext);
    }

    public void SetBtn_LoadLevelClear()
    {
        _nextBtn.onClick.RemoveListener(LoadNext);
        _nextBtn.onClick.RemoveListener(LoadLevelClear);
        _nextBtn.onClick.AddListener(LoadLevelClear);
    }

    void LoadNext()
    {
        EventManager.SetResultBtn_LoadNext();
    }
	
    void LoadLevelClear()
    {
        EventManager.SetOnResultBtn_Unlocking();
    }

   
    void OnEnable()
    {
        if (BF_Table.Instance.IsTableComplete())
        {
            Refresh();
        }
    }
  
    void Refresh()
    {
        _lang = BF_App.Instance.LoadLanguage();
        // The integer Range excludes 9, so the string ID is 1 to 8.
        int n = Random.Range(1, 9);
		string str = BF_Table.Instance.GetTblStringCommon(n).language[_lang].str;
        // A null string leaves the previous text in place.
        if(str !=null)
        {
            _resultText.text = str;
        }
       
       
    }
}
