/*
 * Reacts to players and AI runners colliding with an obstacle, judging the side that was struck
 * from the first contact normal.
 */
using UnityEngine;

public class PhotonRegularObstacles : MonoBehaviour
{
    [SerializeField] private Transform _breakpoint;
    [SerializeField] private PoolManager _break;

    void OnDisable()
    {
    }

    void OnCollisionEnter(Collision other)
    {
        if(other.gameObject.tag == "Player" && other.contacts.Length > 0)
        {
            ContactPoint _hit = other.contacts[0];

            // A dot product above 0.5 means the normal lies within 60 degrees of +Z; this counts
            // as a head-on hit, so the obstacle hides itself and the player's OnHit runs.
            if (Vector3.Dot(_hit.normal, Vector3.forward) > 0.5)
            {
                gameObject.SetActive(false);
                PhotonPlayerManager managerRef = other.transform.GetComponent<PhotonPlayerManager>();
                managerRef.OnHit();
            }
            else if (Vector3.Dot(_hit.normal, Vector3.right) > 0.5)
            {
                // Side contacts only shake the player and leave the obstacle in place.
                other.transform.GetComponent<PhotonPlayerManager>().Shake();
            }
            else if (Vector3.Dot(_hit.normal, Vector3.left) > 0.5)
            {
                other.transform.GetComponent<PhotonPlayerManager>().Shake();
            }
        }

        if (other.gameObject.tag == "AI" && other.contacts.Length > 0)
        {
            ContactPoint _hit = other.contacts[0];

            // AI runners react only to head-on hits; side contacts are ignored.
            if (Vector3.Dot(_hit.normal, Vector3.forward) > 0.5)
            {
                PhotonAIManager managerRef = other.transform.GetComponent<PhotonAIManager>();

                gameObject.SetActive(false);
                managerRef.OnHit();
            }
        }
    }

}
