/*
 * On collision with a player or AI racer, checks the first contact's normal. If it points mostly
 * along forward, the cone disables itself and calls that racer's ConeHit.
 */
using UnityEngine;

public class PhotonCones : MonoBehaviour {
	[SerializeField] Transform _breakpoint;
	[SerializeField] PoolManager _break;

	void OnDisable () {
	}

	void OnCollisionEnter (Collision other) {
		if (other.gameObject.tag == "Player") {
			if (other.contacts.Length > 0) {
				ContactPoint _contact = other.contacts [0];
				// A dot product above 0.5 means within 60 degrees of forward. Example: normal
				// (0,0,1) gives 1 and counts, while (0,1,0) gives 0 and does not.
				if (Vector3.Dot (_contact.normal, Vector3.forward) > 0.5) {
					PhotonPlayerManager _ply = other.transform.GetComponent<PhotonPlayerManager> ();
					this.gameObject.SetActive (false);
					_ply.ConeHit ();
				}
				if (Vector3.Dot (_contact.normal, Vector3.up) < 0.5) {
					Debug.Log ("Step");
				}
			}
		}
		if(other.gameObject.tag == "AI"){
			if (other.contacts.Length > 0) {
				ContactPoint _contact = other.contacts [0];
				if (Vector3.Dot (_contact.normal, Vector3.forward) > 0.5) {
					PhotonAIManager _ply = other.transform.GetComponent<PhotonAIManager> ();
					this.gameObject.SetActive (false);
					_ply.ConeHit ();
				}
				if (Vector3.Dot (_contact.normal, Vector3.up) < 0.5) {
				}
			}
		}
	}
}
