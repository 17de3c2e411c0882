using System.IO;
using Newtonsoft.Json;
using UnityEngine;

namespace EVVONEX
{
	/// <summary>
	/// Holds the player's progress and keeps it as JSON in a file under Application.persistentDataPath.
	/// </summary>
	public class BF_DataManager : BF_Singleton<BF_DataManager>
	{
		public PlayerData playerData;
		public bool bInit;

		string FilePath
		{
			get { return Path.Combine(Application.persistentDataPath, "PlayerData.json"); }
		}

		/// <summary>
		/// Loads the saved progress; the first start makes a new save.
		/// </summary>
		public void LoadPlayerLocalData()
		{
			if (File.Exists(FilePath))
				playerData = JsonConvert.DeserializeObject<PlayerData>(File.ReadAllText(FilePath));
			else
				ClearPlayerLocalData();
			bInit = true;
		}

		public void SavePlayerLocalData()
		{
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllText(FilePath, JsonConvert.SerializeObject(playerData));
		}

		public void ClearPlayerLocalData()
		{
			playerData = new PlayerData();
			SavePlayerLocalData();
		}
	}
}
