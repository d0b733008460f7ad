/*
 * Speed pad that calls FastForward on any player-tagged or AI-tagged racer entering it; for AI
 * racers this is a 20-unit boost for three seconds.
 */
using UnityEngine;

public class PhotonForwarder : MonoBehaviour {
	void OnTriggerEnter (Collider other) {
		if (other.gameObject.tag == "Player") {
			PhotonPlayerManager _ply = other.transform.GetComponent<PhotonPlayerManager> ();
			_ply.FastForward ();
		}
		if (other.gameObject.tag == "AI") {
			PhotonAIManager _ai = other.transform.GetComponent<PhotonAIManager> ();
			_ai.FastForward ();
		}
	}
}
