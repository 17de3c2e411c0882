/*
 * On start, once data is initialized, shows the selected level 1-based (it is stored 0-based,
 * hence the +1) and the selected stage as stored.
 */
using UnityEngine;
using UnityEngine.UI;
using EVVONEX;

public class P3_MainText : MonoBehaviour
{
   
    public Text _levelNum;
    public Text _seageNum;
	
    void Start ()
    {
        if (BF_DataManager.Instance.bInit)
        {
            _levelNum.text = (BF_DataManager.Instance.playerData._selectlevel+1).ToString();
            _seageNum.text = BF_DataManager.Instance.playerData._selectStage.ToString();
        }
        
    }
	
 
}
