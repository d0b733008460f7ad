/*
 * Runs a networked race scene. On start it goes back to the launcher when offline, takes the item
 * list from PhotonUseableItem's instance and destroys that object, lets the master client spawn
 * the shared map and results objects, and spawns the local player. The race starts when the room
 * reaches three players, or after 120 seconds with the room closed and AI racers filling empty
 * slots. Other scripts reach it through the static Instance, and it loads a profile picture for
 * each player in the room.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class PhotonGameManager : Photon.MonoBehaviour {
	public static PhotonGameManager Instance;

	[Tooltip("The prefab to use for representing the player")]
	public GameObject playerPrefab;

	[Tooltip("The prefab to use for representing the player")]
	public GameObject _map, _readySetGo, _gameResult, _networkGame, _AI, _AI2;
	float _timer;
	public bool _started;

	[SerializeField] GameObject _waitingWindow;
	[SerializeField] Image [] _images;
	GameObject instance;

	public PhotonRoad _road;
	public List<int> _item = new List<int>();

	void Start () {
		if (!PhotonNetwork.connected) {
			SceneManager.LoadScene ("Launcher");
			return;
		}
		// Instance is set only after the connection check, so it stays unassigned when the scene
		// returns to the launcher.
		Instance = this;
		int _pos = 0;
		AudioManager.instance.MuteBG ();
		_item = PhotonUseableItem.instance._item;
		Destroy (PhotonUseableItem.instance.gameObject);

		// The player who completes the room starts the race at once.
		if (PhotonNetwork.room.PlayerCount == 3) {
			OnGameStart ();
		}
			
		if (PhotonNetwork.isMasterClient) {
			GameObject _inst = PhotonNetwork.Instantiate (this._map.name, Vector3.zero, Quaternion.identity, 0);
			PhotonNetwork.Instantiate (this._gameResult.name, Vector3.zero, Quaternion.identity, 0);
			_road = _inst.GetComponent<PhotonRoad> ();
		}

		// Lane comes from room size at join time: first player -1, second 1, third the centre 0.
		_pos = PhotonNetwork.room.PlayerCount == 1 ? -1 : _pos;
		_pos = PhotonNetwork.room.PlayerCount == 2 ? 1 : _pos;
		_pos = PhotonNetwork.room.PlayerCount == 3 ? 0 : _pos;
		PhotonNetwork.Instantiate(this.playerPrefab.name, new Vector3(_pos, 5f, 0f), Quaternion.identity, 0);
		Invoke ("PlayersData", 1);
		Invoke ("EnableAI", 120);
	}

	void Update () {
		// Holding V runs at a tenth of normal speed, and releasing it freezes time.
		if (Input.GetKeyUp (KeyCode.V)) {
			Time.timeScale = 0;
		}
		if(Input.GetKey(KeyCode.V)){
			Time.timeScale = 0.1f;
		}
	}

	void EnableAI () {
		// One human gets both AI racers; two humans get only the second.
		if (PhotonNetwork.room.PlayerCount == 1) {
			PreventFromJoining ();
			OnGameStart ();
			_AI.SetActive (true);
			_AI2.SetActive (true);
		}
		if (PhotonNetwork.room.PlayerCount == 2) {
			PreventFromJoining ();
			OnGameStart ();
			_AI2.SetActive (true);
		}
	}

	void OnReady () {
		_waitingWindow.SetActive (false);
		if (PhotonNetwork.isMasterClient) {
			PhotonNetwork.Instantiate (this._networkGame.name, Vector3.zero, Quaternion.identity, 0);
		}
	}

	public void OnGameStart () {
		OnReady ();
		AudioManager.instance.SetBG ("bgmusic");
		if (PhotonNetwork.isMasterClient) {
			PhotonNetwork.Instantiate (this._readySetGo.name, Vector3.zero, Quaternion.identity, 0);
		}
	}

	public void PreventFromJoining () {
		PhotonNetwork.room.open = false;
	}

	public void Quit () {
		PhotonNetwork.Disconnect ();
		LoadingSceneManager.instance.Load ("SinglePlayer");
	}

	void PlayersData () {
		PhotonPlayer [] _photonPlayer = PhotonNetwork.playerList;
		for (int a = 0; a < _photonPlayer.Length; a++) {
			Debug.Log ("Name: " + _photonPlayer [a].name);
			// Index a is the player's place in the player list and selects its image slot; the
			// player name is used as the user ID.
			StartCoroutine (GetPicture (_photonPlayer[a].name, a));
		}	
	}

	IEnumerator GetPicture(string userID, int index){
		WWW request = new WWW("https://graph.facebook.com/" + userID + "/picture?type=large");
		Texture2D _fbTexture = new Texture2D(128,128, TextureFormat.ARGB32, false);
		yield return request;
		request.LoadImageIntoTexture(_fbTexture);
		_images [index].sprite = Sprite.Create(_fbTexture, new Rect (0, 0, _fbTexture.width , _fbTexture.height), Vector2.zero, 128);
		_images[index].enabled = true;
	}

	public void OnPhotonPlayerConnected (PhotonPlayer other) {
		Invoke ("PlayersData", 1);
		if (PhotonNetwork.room.PlayerCount == 3) {
			OnGameStart ();
		}
		// Only the master client set _road in Start, so only it calls SpreadToNetwork when someone
		// joins.
		if (_road != null) {
			_road.SpreadToNetwork ();
		}
	}

	public void OnPhotonPlayerDisconnected () {
		Quit ();
	}
}
