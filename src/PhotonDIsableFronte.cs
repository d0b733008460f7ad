/*
 * Each activation has a 30 percent chance to hide itself; while active, it disables Object-tagged
 * colliders entering its trigger.
 */
using UnityEngine;

public class PhotonDIsableFronte : MonoBehaviour {
	void OnEnable () {
		float _chance = Random.Range (0,100);
		if (_chance < 30) {
			this.gameObject.SetActive (false);
		}
	}

	void OnTriggerEnter (Collider other) {
		if (other.gameObject.tag == "Object") {
			other.gameObject.SetActive (false);
		}
	}
}
