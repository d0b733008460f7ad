/*
 * Slows down any player or AI runner that enters this trigger by calling Slowdown on its manager
 * component.
 */
using UnityEngine;

public class PhotonSlowdowner : MonoBehaviour {

	void OnTriggerEnter (Collider other)
    {
        if(other.gameObject.tag == "Player")
        {
            PhotonPlayerManager playerRef = other.transform.GetComponent<PhotonPlayerManager>();
            playerRef.Slowdown();
        }

        if(other.gameObject.tag == "AI")
        {
            PhotonAIManager aiRef = other.transform.GetComponent<PhotonAIManager>();
            aiRef.Slowdown();
        }
    
    }

}
