/*
 * Runs a networked three-second countdown before a match. The master client ticks _time down in a
 * coroutine, other clients receive _time through view serialization, and each client's Update
 * turns _time into text. When _time reaches zero the master calls StartGame on all clients by RPC,
 * and one second later the object is hidden or destroyed.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class PhotonReadySetGo : Photon.MonoBehaviour, IPunObservable
{
    [SerializeField] private Text _text;
    private PhotonView myPhotonView;
    int _countdownTimer = 3;
    float _time = 3f;

    void OnEnable()
    {
        GameObject.Find("GameUI").SetActive(false);
    }


    // Use this for initialization
    void Start ()
    {

        if (PhotonNetwork.isMasterClient)
        {
            myPhotonView = GetComponent<PhotonView>();
            StartCoroutine(CountDown());
        }
        
    }
	
	// Update is called once per frame
	void Update ()
    {
       
        // The checks run in order and later ones overwrite earlier text, so _time 0.5 passes the
        // first two checks and shows 1; above 2 the text stays as set on the component.
        if(_time < 2f)
        {
            _countdownTimer = 2;
            _text.text = "" + _countdownTimer;
        }
        if(_time < 1f)
        {
            _countdownTimer = 1;
            _text.text = "" + _countdownTimer;
        }
        if(_time < 0f)
        {
            _countdownTimer = 0;
            _text.text = "GO!";
            
        }
        if(_time < -1f)
        {
            PhotonNetwork.Destroy(gameObject);
        }
	}

    IEnumerator CountDown()
    {
        while(_time > 0)
        {
            _time -= Time.deltaTime;
            yield return null;
        }
        
        // Sent once, when _time first reaches zero, to every client including this one.
        myPhotonView.RPC("StartGame", PhotonTargets.All);

        while(_time > -1)
        {
            _time -= Time.deltaTime;
            yield return null;
        }

        gameObject.SetActive(false);  
    }

    [PunRPC]
    void StartGame()
    {
        PhotonGameManager.Instance.PreventFromJoining();
        PhotonGameManager.Instance._started = true;
    }

    public void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
    {
        if (stream.isWriting)
        {
            stream.SendNext(_time);
        }
        else
        {
            this._time = (float)stream.ReceiveNext();
        }
    }
}
