/*
 * Checkpoint trigger that writes the first player or AI racer to reach it into slot _target of the
 * place detector, then switches itself off.
 */
using UnityEngine;
using UnityEngine.UI;

public class PhotonPlaceAssigner : MonoBehaviour {
	[SerializeField] PhotonPlaceDetect _detector;
	[SerializeField] int _target;

	void OnTriggerEnter (Collider other) {
		if (other.tag == "AI" || other.tag == "Player") {
			_detector._player [_target] = other.transform;
			this.gameObject.SetActive (false);
		}
	}
}
