/*
 * On the master client, Awake fills nums with random values, appends them to the TextMesh and
 * sends the array by RPC to other clients, which store it and append the same values. num is
 * synced separately through the observed stream.
 */
using UnityEngine;

public class MasterClientManager : Photon.PunBehaviour, IPunObservable
{
    [SerializeField]
    private TextMesh _text;

    [SerializeField]
    private int num;

    [SerializeField]
    private int[] nums;

    private PhotonView myPhotonView;
    private void Awake()
    {
        myPhotonView = GetComponent<PhotonView>();
        if (PhotonNetwork.isMasterClient)
        {
            RandomData();
            Apply();
            myPhotonView.RPC("ApplyOthers", PhotonTargets.Others, nums);
        }
    }

    private void RandomData()
    {
        for (int i = 0; i < nums.Length; i++)
        {
            // The integer overload excludes the upper bound, so each value lies from 0 to 99.
            nums[i] = Random.Range(0, 100);
        }
    }

    private void Apply()
    {
        for (int i = 0; i < nums.Length; i++)
        {
            // Appends instead of replacing, so each value adds one line to any existing text.
            _text.text += string.Empty + nums[i] + '\n';
        }
    }

    [PunRPC]
    private void ApplyOthers(int[] receivedNums)
    {
        nums = receivedNums;
        Apply();
    }

    public void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
    {
        if (stream.isWriting)
        {
            stream.SendNext( num );
        }
        else
        {
            // Reads must mirror the single SendNext on the writing side in count and type.
            this.num = (int)stream.ReceiveNext();
        }
    }
}
