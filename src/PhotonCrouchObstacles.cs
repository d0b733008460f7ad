/*
 * Barrier that disables itself and calls the player's OnHit when a player-tagged object passes
 * through its trigger without crouching.
 */
using UnityEngine;

public class PhotonCrouchObstacles : MonoBehaviour {
	[SerializeField] Transform _breakpoint;
	[SerializeField] PoolManager _break;

	void OnDisable () {
	}

	void OnTriggerEnter (Collider other) {
		if (other.gameObject.tag == "Player") {
			PhotonPlayerManager _ply = other.transform.GetComponent<PhotonPlayerManager> ();
			if (!_ply._crouching) {
				this.gameObject.SetActive (false);
				_ply.OnHit ();
			}
		}
	}
}
