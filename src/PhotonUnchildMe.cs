/*
 * Detaches this object from its parent, only on the owning client.
 */
using UnityEngine;

public class PhotonUnchildMe : Photon.PunBehaviour {

    void Start()
    {
        if (photonView.isMine)
        {
            transform.parent = null;
        }
    }
}
