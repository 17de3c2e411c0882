/*
 * Returns this object to the pool named by poolItemName when a stage ends. On a cleared stage it
 * goes back after a 1.5 second delay; on a quit it goes back at once. The handlers are attached
 * only while the object is enabled.
 */
using UnityEngine;
using System.Collections;

public class OnewayManager : MonoBehaviour {
	public string poolItemName = "OneWay";

    void OnEnable()
    {
        EventManager.OnClearStage += ClearSucess;
        EventManager.OnQuitStage += ClearQuit;
    }

    void OnDisable()
    {
        EventManager.OnClearStage -= ClearSucess;
        EventManager.OnQuitStage -= ClearQuit;
    }

    void ClearSucess()
    {
        StartCoroutine(Clear(1.5f));

    }

    void ClearQuit()
    {
        ObjectPool.Instance.PushToPool(poolItemName, gameObject);
    }
	
	public IEnumerator Clear(float time)
	{
		yield return new WaitForSeconds(time);
        ObjectPool.Instance.PushToPool(poolItemName, this.gameObject);
    }
}
