/*
 * A pooled TextMesh label. Each enable applies _msg, _color and _size, and Update accumulates
 * frame time until it exceeds lifeTime, then returns the object to its pool.
 */
using UnityEngine;
using DG.Tweening;

public class flyingText : MonoBehaviour 
{
	public TextMesh _textMesh;
	public Color32 _color;
	public Vector3 _position;
	public string _msg;
	public int _size = 32;
	public float _elapsedTime = 0;

	public string poolItemName = "flyingText";
	public float lifeTime = 1f;

	bool _isInitialized = false;

    void OnEnable()
    {
        OnFlyText();
    }
	
	void OnFlyText()
	{
		_textMesh.text = _msg;
		_textMesh.color = _color;
		_textMesh.fontSize = _size;
	}

	void Update()
	{
		if (GetTimer() > lifeTime)
		{	
			// The timer is zeroed before pooling so the next reuse lasts a full lifeTime.
			SetTimer();
			ObjectPool.Instance.PushToPool(
				poolItemName, this.gameObject);
		}
	}

	float GetTimer() { return _elapsedTime += Time.deltaTime; }
	void SetTimer() { _elapsedTime = 0; }
}
