using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Counts the riders across its FinishLine child on every client and shows the local rider's place.
/// </summary>
public class PhotonGameResult : Photon.MonoBehaviour {
	[SerializeField] GameObject _window;
	[SerializeField] Text _place;
	int _crossed;
	bool _mine;
	string [] _places = { "1st", "2nd", "3rd" };

	public void OnFinishLine () {
		_mine = true;
		photonView.RPC ("RiderCrossed", PhotonTargets.All);
	}

	/// <summary>
	/// Computer riders run on every client, so only the master reports theirs.
	/// </summary>
	public void OnFinishLineAI () {
		if (PhotonNetwork.isMasterClient) {
			photonView.RPC ("RiderCrossed", PhotonTargets.All);
		}
	}

	/// <summary>
	/// An RPC to all runs here at once, so the local rider's own crossing is the count it reads.
	/// </summary>
	[PunRPC]
	void RiderCrossed () {
		_crossed++;
		if (_mine && !_window.activeSelf) {
			_place.text = _places [_crossed - 1];
			_window.SetActive (true);
		}
	}

	/// <summary>
	/// The window's button.
	/// </summary>
	public void Quit () {
		PhotonGameManager.Instance.Quit ();
	}
}
