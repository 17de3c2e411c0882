/*
 * Moves its object by device tilt each frame: the accelerometer's x and y become a per-frame step
 * scaled by sensitivity, and the resulting world position is then clamped to a fixed box.
 */
using UnityEngine;

public class AccelerationManager : MonoBehaviour {

	public float newRotation;

	private Vector3 currentAcceleration;
	private Vector3 initialAcceleration;
	public float smooth = 0.4f;
	public float sensitivity = 6f;

	// Use this for initialization
	void Start () {
		initialAcceleration = Input.acceleration;
		currentAcceleration = Vector3.zero;
	}
	
	// Update is called once per frame
	void Update () 
	{
	    Vector3 speed = Vector3.zero;
		
		speed.x = Input.acceleration.x;
		speed.y = Input.acceleration.y;

		// Caps the tilt length at 1. For example, (0.9, 0.9) becomes about (0.71, 0.71), so
		// diagonal tilt is no faster than full tilt on one axis.
		if (speed.sqrMagnitude > 1)
		{
			speed.Normalize();
		}
		
		speed *= Time.deltaTime;

		transform.Translate(speed * sensitivity);

		//최대치 제한_parent 
		Vector3 resultPos = transform.position;
		resultPos.x = Mathf.Clamp (resultPos.x, -0.5f, 0.5f);
        resultPos.y = Mathf.Clamp (resultPos.y, -1f, 1f);
		transform.position = resultPos;
	}
}
