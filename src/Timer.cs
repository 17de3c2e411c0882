/*
 * Accumulates elapsed seconds capped at the limit. IsTimeOut turns true once the limit is reached,
 * and Reset starts counting again from zero.
 */
using UnityEngine;

public class Timer {

	float _elapedTime = 0;
	float _limiTime = 0;

	public Timer (float limitTime) {
		_elapedTime = 0;
		_limiTime = limitTime;
	}

	public void Update(float deltaTime) {
		_elapedTime = Mathf.Min(_elapedTime + deltaTime, _limiTime);
	}

	public bool IsTimeOut { get { return _elapedTime >= _limiTime; } }
	
	public void Reset() {
		_elapedTime = 0;
	}
	
}
