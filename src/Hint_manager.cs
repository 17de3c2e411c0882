/*
 * A pooled label: when enabled, it shows _index in its TextMesh and subscribes to OnQuitStage,
 * which pushes the object back into the "Hint" pool. OnDisable unsubscribes, so pooled inactive
 * copies ignore later quits.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using EVVONEX;

[System.Serializable]
public class HintData
{
	public string _id;
}

public class Hint_manager : MonoBehaviour
{
	public List<HintData> hintDatas = new List<HintData>();
	
	public TextMesh _text;
	public string _index;

	public string poolItemName = "Hint";

	void OnEnable()
	{
		EventManager.OnQuitStage += ClearQuit;

		_text.text = _index.ToString();
	}
	void OnDisable()
	{
		EventManager.OnQuitStage -= ClearQuit;
	}

	void ClearQuit()
	{
		ObjectPool.Instance.PushToPool(poolItemName, this.gameObject);
	}

	public void Add()
	{
		hintDatas = new List<HintData>();
	}
	
	void Refresh()
	{
		int numOfData = hintDatas.Count;
		for(int i = 0; i < numOfData; i++)
		{
			_text.text = hintDatas[i]._id;
		}			
	}
}
