/*
 * Controls a pooled marker made of a number label and two line renderers. While enabled, it
 * listens for stage clear and quit events. It returns itself to the pool 1.5 seconds after a
 * clear, or at once on quit. Unsubscribing in OnDisable keeps pooled copies from reacting to these
 * events.
 */
using UnityEngine;
using System.Collections;


public class TwoWayManager : MonoBehaviour 
{
	public TextMesh _text;
	public LineRenderer _two_line_down;
	public LineRenderer _two_line_up;
	public int _id;

	public string poolItemName = "TwoWay";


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
        ObjectPool.Instance.PushToPool(poolItemName, gameObject, null);
    }

	public IEnumerator Clear(float time)
	{
		yield return new WaitForSeconds(time);
        ObjectPool.Instance.PushToPool(poolItemName, gameObject, null);
    }

	public void DrawLine(Vector3 start, Vector3 end)
	{
		float distance = Vector3.Distance(start, end);
		// Tiles the texture once per 0.25 units. A 2-unit segment gives a scale of 8, so the
		// pattern keeps the same size at any length.
		float result = distance / 0.25f;

		_two_line_up.material.mainTextureScale = new Vector2(result, 1f);

		// The down line copies the endpoints at a fixed z of -0.3 instead of using the inputs' z.
		_two_line_down.SetPosition(0, new Vector3(start.x, start.y, -0.3f));
		_two_line_down.SetPosition(1, new Vector3(end.x, end.y, -0.3f));
		
		_two_line_up.SetPosition(0, start);
		_two_line_up.SetPosition(1, end);
	}

	/// <summary>
	/// Values other than 0, 1 or 2 change nothing.
	/// </summary>
	public void SetVisible(int set)
	{
		if(set == 2)
		{
			_text.text = "2";
			_two_line_down.transform.gameObject.SetActive(true);
			_two_line_up.transform.gameObject.SetActive(true);
		}
		else if(set == 1)
		{
			_text.text = "1";
			_two_line_down.transform.gameObject.SetActive(false);
			_two_line_up.transform.gameObject.SetActive(true);
		}
		else if(set == 0)
		{
			_text.text = string.Empty;
			_two_line_down.transform.gameObject.SetActive(false);
			_two_line_up.transform.gameObject.SetActive(false);
		}
	}
}
