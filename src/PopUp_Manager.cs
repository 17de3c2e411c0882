/*
 * Tracks which menu depth is shown and switches between the home, level and stage windows through
 * Dradetix_Popup. Escape steps back one depth according to _menu. Other code, such as
 * Level.LoadStage, writes _menu directly. So _menu has to be updated on every window change for
 * Escape to go to the right place.
 */
using UnityEngine;
using EVVONEX;

public class PopUp_Manager : Singleton<PopUp_Manager>
{
    [Header("[PopUp]")]
	
    public GameObject _wndHome;
    public GameObject _target;
    public GameObject _resultPop;
    public GameObject _wndQuit;
    public GameObject _wndStage;
    public GameObject _wndLevel;

    public Menu _menu;
    
    void Start()
    {
        Go_Depth0_HomeBtn();
    }

    public void Go_Depth0_HomeBtn()
    {
        _menu = Menu.Depth0_home;
        Dradetix_Popup.instance.Show(_wndHome);
    }

    public void Go_Depth1_LevelBtn()
    {
        _menu = Menu.Depth1_level;
        Dradetix_Popup.instance.Show(_wndLevel);
    }

    public void Go_Depth2_StageBtn()
    {
        _menu = Menu.Depth2_stage;
        Dradetix_Popup.instance.Show(_wndStage);        
    }

    /// <summary>
    /// If a sub popup is open it is closed; otherwise the quit window is shown. At home, Escape
    /// therefore opens the quit prompt and a second press closes it.
    /// </summary>
    public void Go_ExitBtn()
    {
        if (Dradetix_Popup.instance.isSub)
        {
            Dradetix_Popup.instance.HideSub();   
        }
        else
        {
            Dradetix_Popup.instance.ShowSub(_wndQuit);    
        }
    }

    void Update()
    {
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            switch (_menu)
            {                
                case Menu.Depth0_home:
                    Go_ExitBtn();
                    break;
                case Menu.Depth1_level:                    
                    Go_Depth0_HomeBtn();
                    break;
                case Menu.Depth2_stage:
                    Go_Depth1_LevelBtn();
                    break;
                // During a game, Escape is passed on as two events instead of switching windows
                // here.
                case Menu.Depth3_game:                  
                    EventManager.SetInputESC();
                    EventManager.SetESC_GotoStage();
                    break;
                
            }
        }
    }

    
}
