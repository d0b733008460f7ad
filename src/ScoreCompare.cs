/*
 * Shows the player's current score against the nearest higher friend score, along with that
 * friend's profile picture. Entries come in through AddFriend and stay sorted ascending; each
 * frame Update takes the first one above _myScore and starts a picture download when that target
 * changes. RemoveNonFriends keeps a filtered copy in friendID and friendScore, which OnEnable
 * replays after resetting the score, provided the Facebook SDK reports a login.
 */
using System.Collections;
using System.Collections.Generic;
using Facebook.Unity;
using UnityEngine;
using UnityEngine.UI;

public class ScoreCompare : MonoBehaviour {
	public int _myScore;

	[SerializeField] Text _text;
	[SerializeField] Image _image;
	[SerializeField] public List<FriendsData> _FriendData = new List<FriendsData>();
	private GameObject _imageObj;

	List<string> friendID = new List<string>();
	List<int> friendScore = new List<int>();
	public static ScoreCompare instance;
	string id = string.Empty;
	int higher;
	Sprite _fbSprite;

	void Start () {
		// _imageObj, the image's grandparent, is shown only while a higher friend score exists.
		_imageObj = _image.transform.parent.parent.gameObject;
		instance = this;
	}

	void OnEnable () {
		_myScore = 0;
		_text.text = "0";

		// Before any RemoveNonFriends call the kept copy is empty, so the list is rebuilt empty.
		if (FB.IsLoggedIn) {
			_FriendData.Clear ();
			for(int a = 0; a < friendID.Count ; a++){
				AddFriend (friendID[a], friendScore[a]);
			}
		}
	}
		

	public void AddFriend(string id, int score){
		_FriendData.Add(new FriendsData(id, score));
		// Sorting after each insert keeps ascending score order, which Update relies on.
		_FriendData.Sort ();
	}

	/// <summary>
	/// Keeps only entries whose ID appears in the given friend list as friendID and friendScore,
	/// the friends of this call alone, then rebuilds the sorted list from those.
	/// </summary>
	public void RemoveNonFriends(List<string> _myFriends){
		Debug.Log("Removed Non Friend");
		friendID.Clear ();
		friendScore.Clear ();
		for (int a = 0; a < _FriendData.Count; a++) {
			bool isFriend = false;
			for (int c = 0; c < _myFriends.Count; c++) {
				if (_FriendData [a]._ID == _myFriends [c]) {
					isFriend = true;
				}
			}
			if (isFriend) {
				friendID.Add (_FriendData [a]._ID);
				friendScore.Add (_FriendData [a]._score);
			}
		}

		_FriendData.Clear ();
		for(int a = 0; a < friendID.Count ; a++){
			AddFriend (friendID[a], friendScore[a]);
		}
		for(int a = 0; a < _FriendData.Count ; a++){
			Debug.Log("Friend ID " + _FriendData[a]._ID);
		}
		Debug.Log("Removed Non Friend " + _FriendData.Count);
	}

	public void ClearList(){
		_FriendData.Clear ();
	}

	void Update () {
		bool found = false;
		int previousHigher = higher;

		for (int a = 0; a < _FriendData.Count; a++) {
			Debug.Log ("Friend ID " + _FriendData[a]._ID);
		}

		foreach (FriendsData friends in _FriendData) {
			// The first match is the smallest score above _myScore. Example: scores 5, 12 and 30
			// with _myScore 8 target 12 and show "8/12".
			if (_myScore < friends._score && !found) {
				found = true;
				higher = friends._score;
				id = friends._ID;
			}
		}

		// The picture reloads only when the target score changes, compared by score rather than by
		// friend ID.
		if (higher != previousHigher) {
			FetchImage (id);
		}

		if (found) {
			_text.text = string.Empty + _myScore + "/" + higher;
			_imageObj.SetActive (true);
		} else {
			_text.text = string.Empty + _myScore;
			_imageObj.SetActive (false);
		}
		found = false;
	}

	public void FetchImage(string userID){
		StartCoroutine (GetPicture(userID));
	}

	/// <summary>
	/// Downloads the profile picture and shows it once the request completes, releasing the request
	/// and the previous friend's picture.
	/// </summary>
	IEnumerator GetPicture(string userID){
		WWW request = new WWW("https://graph.facebook.com/" + userID + "/picture?type=large");
		Texture2D _fbTexture = new Texture2D(128,128, TextureFormat.ARGB32, false);
		yield return request;
		request.LoadImageIntoTexture(_fbTexture);
		request.Dispose ();
		if (_fbSprite != null) {
			// Destroying a sprite leaves its texture, so both are destroyed.
			Destroy (_fbSprite.texture);
			Destroy (_fbSprite);
		}
		_fbSprite = Sprite.Create(_fbTexture, new Rect (0, 0, _fbTexture.width , _fbTexture.height), Vector2.zero, 128);
		_image.sprite = _fbSprite;
		_image.enabled = true;
	}
}
