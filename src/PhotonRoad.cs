/*
 * Fills a road segment with random obstacle layouts. The master client rolls a value per lane for
 * each object group and places the groups, and SpreadToNetwork can then send the three lane arrays
 * to other clients, which apply them through ApplyOthers. SetGroups acts only on its first call.
 */
using UnityEngine;

public class PhotonRoad : Photon.MonoBehaviour {

    [SerializeField] private GameObject[] _roadObjects;
    [SerializeField] private int[] _left;
    [SerializeField] private int[] _middle;
    [SerializeField] private int[] _right;
    [SerializeField] private PhotonObjectGroup[] _goup;
    private bool _hasObjects = false;
    private PhotonView myPhotonView;

    // Use this for initialization
    void Start()
    {
        if (PhotonNetwork.isMasterClient)
        {
            RandomObstacles();
            myPhotonView = GetComponent<PhotonView>();
        }
    }

    void RandomObstacles()
    {
        for (int i = 0; i < _goup.Length; i++)
        {
            // Random.Range with ints excludes the max, so each roll is 0, 1 or 2; 0 leaves the
            // lane empty, 1 picks a value from 1 to 6 and 2 picks one from 7 to 8.
            int _leftChance = Random.Range(0, 3);
            int _middleChance = Random.Range(0, 3);
            int _rightChance = Random.Range(0, 3);

            if (_leftChance == 0)
            {
                _left[i] = 0;
            }
            else if (_leftChance == 1)
            {
                _left[i] = Random.Range(1, 7);
            }
            else if (_leftChance == 2)
            {
                _left[i] = Random.Range(7, 9);
            }

            if (_middleChance == 0)
            {
                _middle[i] = 0;
            }
            else if (_middleChance == 1)
            {
                _middle[i] = Random.Range(1, 7);
            }
            else if (_middleChance == 2)
            {
                _middle[i] = Random.Range(7, 9);
            }

            if (_rightChance == 0)
            {
                _right[i] = 0;
            }
            else if (_rightChance == 1)
            {
                _right[i] = Random.Range(1, 7);
            }
            else if (_rightChance == 2)
            {
                _right[i] = Random.Range(7, 9);
            }

            // When all three lanes rolled 2, the whole row is cleared instead.
            if (_leftChance == 2 && _middleChance == 2 && _rightChance == 2)
            {
                _left[i] = 0;
                _middle[i] = 0;
                _right[i] = 0;
            }
        }

        SetGroups();
    }

    public void SpreadToNetwork()
    {
        // Needs myPhotonView, which only the master client sets in Start.
        myPhotonView.RPC("ApplyOthers", PhotonTargets.Others, _left, _middle, _right);
    }

    [PunRPC]
    void ApplyOthers(int[] left, int[] middle, int[] right)
    {
        this._left = left;
        this._middle = middle;
        this._right = right;
        SetGroups();
    }

    void SetGroups()
    {
        if (!_hasObjects)
        {
            // _left, _middle and _right must be at least as long as _goup.
            for (int i = 0; i < _goup.Length; i++)
            {
                _goup[i].transform.SetLocalY(0.71f);
                // Groups step forward along local Z, so index 0 sits at 0.17 and index 2 at 0.51.
                _goup[i].transform.SetLocalZ((i + 1) * 0.17f);
                _goup[i].EnableChosen(_left[i], _middle[i], _right[i]);
            }

            _hasObjects = true;
        }
    }
}
