using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PhotonPlaceDetect : MonoBehaviour {

	[SerializeField] Transform[] _pics;
	[SerializeField] public Transform[] _player;
	public List<float> _sortedPos;

	/// <summary>
	/// Starts a new coroutine every frame.
	/// </summary>
	void Update () {
		StartCoroutine (Setup ());
	}

	/// <summary>
	/// Ranks only once all three slots are filled; until then it ends at once and the next frame's
	/// call checks again.
	/// </summary>
	IEnumerator Setup () {
		int count = 0;
		for (int a = 0; a < 3; a++) {
			if (_player [a] != null) {
				count++;
			}
		}
		if (count < 3) {
			yield break;
		}
		SortPos ();
		SortUI ();
	}

	/// <summary>
	/// Orders the three forward positions from furthest ahead to furthest behind.
	/// </summary>
	void SortPos () {
		_sortedPos.Clear ();
		for (int a = 0; a < 3; a++) {
			_pics [a].gameObject.SetActive (true);
			_sortedPos.Add (_player [a].GetZ ());
		}
		_sortedPos.Sort ();
		_sortedPos.Reverse ();
	}

	/// <summary>
	/// Moves each player's picture to the sibling index of its rank, so the leader's picture comes
	/// first.
	/// </summary>
	void SortUI () {
		for (int a = 0; a < 3; a++) {
			for (int b = 0; b < 3; b++) {
				if (_player [a].GetZ () == _sortedPos [b]) {
					_pics [a].SetSiblingIndex (b);
				}
			}
		}
	}
}
