/*
 * Each time it is enabled, sets up the child Stage components under the content object for the
 * selected level, and does nothing until the table is loaded.
 */
using UnityEngine;
using UnityEngine.UI;
using EVVONEX;

public class Stage_Manager : MonoBehaviour 
{
	public GameObject _content;
	public Text _title;
	
	void OnEnable ()
	{
		Transform[] stages = new Transform[_content.transform.childCount];
			
		if(BF_Table.Instance.IsTableComplete())
		{
			int level = BF_DataManager.Instance.playerData._selectlevel;
			tbl_Level Data = BF_Table.Instance.GetTblLevel(level);
			_title.text = "LEVEL " + BF_DataManager.Instance.playerData._levelInfo[level].LevelID.ToString();
            for (int i = 0; i < _content.transform.childCount; i++)
            {
                stages[i] = _content.transform.GetChild(i);
                Stage stageScript = stages[i].GetComponent<Stage>();
                if (stageScript != null)
                {
                    stageScript._stageDataID = Data.stage[i];
                    stageScript._StageNum = i + 1;
                    stageScript._isShowHint = false;
                }

                // Reads the first five reward entries, so the level data needs at least five. stg
                // is compared with the zero-based child index, so an stg of 4 turns on the hint
                // for stage number 5.
                for (int j = 0; j < 5; j++)
                {
                    if (stageScript != null && i == Data.stageReward[j].stg)
                    {
                        stageScript._isShowHint = true;
                    }
                }
            }
		}
	}
}
