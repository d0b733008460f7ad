/*
 * Moves the object backward along its local z at 2.5 units per second.
 */
using UnityEngine;

public class PhotonExplosion : MonoBehaviour {

	void Update () {
		transform.Translate (0, 0, -Time.deltaTime * 2.5f);
	}
}
