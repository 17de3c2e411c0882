using System;
using UnityEngine;

namespace EVVONEX
{
	/// <summary>
	/// Loads the tables and the saved progress before the first screen fills, and raises
	/// OnPlaydataLoaded once every object of the scene has subscribed.
	/// </summary>
	public class BF_App : BF_Singleton<BF_App>
	{
		public DateTime _quitTime;

		void Awake()
		{
			BF_Table.Instance.Init();
			BF_DataManager.Instance.LoadPlayerLocalData();
			_quitTime = BF_DataManager.Instance.playerData._quitTime;
		}

		void Start()
		{
			EventManager.SetOnPlaydataLoaded();
		}

		/// <summary>
		/// The time of leaving is saved, so the next start takes the time away off the daily timer.
		/// </summary>
		void OnApplicationQuit()
		{
			BF_DataManager.Instance.playerData._quitTime = UnbiasedTime.Instance.Now();
			BF_DataManager.Instance.SavePlayerLocalData();
		}

		/// <summary>
		/// The chosen language, an index into tbl_StringCommon's columns (BF_Define.aLanguage order);
		/// English until one is chosen.
		/// </summary>
		public int LoadLanguage()
		{
			return PlayerPrefs.GetInt(BF_Define.KEY_SETTING_LANGUAGE, 1);
		}
	}
}
