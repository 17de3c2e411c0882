/*
 * Fills the listed Text components with strings from the common string table in the saved
 * language, once on enable and again on every language-change event while enabled.
 */
using UnityEngine;
using UnityEngine.UI;
using EVVONEX;
using System.Collections.Generic;

[System.Serializable]
public class LocalData
{
	public int _stringID;
	public Text _text;
}
public class LocalString : MonoBehaviour 
{
	int _lang;

	public List<LocalData> locasDatas = new List<LocalData>();
	
	void OnEnable() 
	{
		if(BF_Table.Instance.IsTableComplete())
			Refresh();

        EventManager.OnChangeLanguage += Refresh;
    }

	void OnDisable() 
	{
        EventManager.OnChangeLanguage -= Refresh;
    }


	void Refresh()
	{
		int count = locasDatas.Count;
		_lang = BF_App.Instance.LoadLanguage();

		for(int i = 0; i < count; i++)
		{
			string str = BF_Table.Instance.GetTblStringCommon(locasDatas[i]._stringID).language[_lang].str;
			// A null entry leaves that Text's current content unchanged.
			if(str != null)
				locasDatas[i]._text.text = str;
		}
				
    }
}
