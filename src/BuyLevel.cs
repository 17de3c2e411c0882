using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Button handler that sends _levelID to ItemManager.ItemUse; _shopID is not read here.
/// </summary>
public class BuyLevel : MonoBehaviour
{
	public int _levelID = 0;
	public GameObject _selectedLevel;
	public Button _buyBtn;
	public int _shopID = 0;

	private void Awake()
	{
		// The listener is added in Awake, so it is registered once for the object's lifetime.
		_buyBtn.onClick.AddListener(UnlockLevel);
	}

	public void UnlockLevel()
	{
		ItemManager.ItemUse(_levelID);
	}
}
