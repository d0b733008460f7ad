using UnityEngine;

/// <summary>
/// The Launcher's Play button: connects, joins any open race or opens one for three, then loads
/// the race.
/// </summary>
public class Launcher : Photon.PunBehaviour {

	/// <summary>
	/// The player name is the Facebook ID, since the race fetches pictures by name.
	/// </summary>
	public void Connect () {
		PhotonNetwork.playerName = CachedData.instance.FBID;
		PhotonNetwork.ConnectUsingSettings ("1");
	}

	public override void OnConnectedToMaster () {
		PhotonNetwork.JoinRandomRoom ();
	}

	public override void OnPhotonRandomJoinFailed (object[] codeAndMsg) {
		PhotonNetwork.CreateRoom (null, new RoomOptions { MaxPlayers = 3 }, null);
	}

	public override void OnJoinedRoom () {
		PhotonNetwork.LoadLevel ("Multiplayer");
	}
}
