/*
 * Each frame eases the camera's height toward the target's height plus an offset, and snaps it
 * horizontally to the target.
 */
using UnityEngine;

public class CameraControl : MonoBehaviour {
	[SerializeField]
	private Transform _target;
	[SerializeField]
	private float _pointY;
	[SerializeField]
	private float _moveSpeed;

	void Update()
	{
        float y = Mathf.MoveTowards(transform.GetY(), _target.GetY() + _pointY, Time.deltaTime * _moveSpeed);
        transform.SetY(y);
        transform.SetX(_target.GetX());
    }
}
