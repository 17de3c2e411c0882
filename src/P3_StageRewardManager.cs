/*
 * Both the OK button and the ad button raise the same SetStageReward event with this popup's
 * _level and _n. The listeners are attached in Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class P3_StageRewardManager : MonoBehaviour
{
    public int _level;
    public int _n;
    public Button _btnOK;
    public Button _btnShowAD;
		
    void Start()
    {
        _btnOK.onClick.AddListener(GetItem1);
        _btnShowAD.onClick.AddListener(GetItem2);
    }
    void GetItem1()
    {
        EventManager.SetStageReward(_level, _n);
    }

    void GetItem2()
    {
        EventManager.SetStageReward(_level, _n);
    }

}
