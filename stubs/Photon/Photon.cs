// Stands in for Photon Unity Networking (PUN 1) and the Photon cloud: one local client, whose own room is
// the only one the server ever holds. Remote players are joined and removed by the host.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class PhotonNetwork
{
	static readonly Dictionary<string, Func<GameObject>> prefabs = new Dictionary<string, Func<GameObject>>();
	static readonly List<PhotonPlayer> remotes = new List<PhotonPlayer>();
	static int lastViewID;

	public static bool connected { get; private set; }
	public static Room room { get; private set; }
	public static string playerName = "";
	public static bool automaticallySyncScene;
	public static readonly PhotonPlayer player = new PhotonPlayer(null, true);
	public static bool isMasterClient => room != null; // a room here is always the one this client created
	public static PhotonPlayer[] playerList =>
		room == null ? new PhotonPlayer[0] : new[] { player }.Concat(remotes).ToArray();

	/// <summary>
	/// This stub connects at once, ignores the version and sends OnConnectedToMaster before
	/// returning, while real PUN connects asynchronously and sends that callback only when it does
	/// not join the lobby automatically.
	/// </summary>
	public static bool ConnectUsingSettings(string gameVersion)
	{
		connected = true;
		Callback("OnConnectedToMaster");
		return true;
	}

	// The server's only room is the one this client creates, and it is gone once the client leaves:
	// a random join never finds an open room.
	public static bool JoinRandomRoom()
	{
		if (!connected || room != null) return false;
		Callback("OnPhotonRandomJoinFailed", new object[] { (short)32760, "No match found" });
		return true;
	}

	public static bool CreateRoom(string roomName, RoomOptions options, TypedLobby typedLobby)
	{
		if (!connected || room != null) return false;
		// The lobby and every option but MaxPlayers are ignored; a MaxPlayers of 0 leaves no seat
		// for AddRemotePlayer, since the count of 1 is already at least 0, while in real PUN 0
		// means no limit.
		room = new Room { name = roomName ?? Guid.NewGuid().ToString(), MaxPlayers = options == null ? 0 : options.MaxPlayers };
		Callback("OnCreatedRoom");
		Callback("OnJoinedRoom");
		return true;
	}

	public static void LoadLevel(string levelName) => SceneManager.LoadScene(levelName);

	public static void Disconnect()
	{
		bool inRoom = room != null;
		room = null;
		remotes.Clear();
		connected = false;
		if (inRoom) Callback("OnLeftRoom");
		Callback("OnDisconnectedFromPhoton");
	}

	/// <summary>
	/// Prefabs come from builders the host registers, not from a Resources folder as in real PUN;
	/// view IDs count up from 1 and are all owned by the local player.
	/// </summary>
	public static GameObject Instantiate(string prefabName, Vector3 position, Quaternion rotation, int group)
	{
		Func<GameObject> build;
		if (room == null || !prefabs.TryGetValue(prefabName, out build))
		{
			Debug.LogError("PhotonNetwork.Instantiate failed: " + prefabName + (room == null ? " (not in a room)" : " (no such prefab)"));
			return null;
		}
		return Host.Build(() =>
		{
			GameObject go = build();
			PhotonView view = go.GetComponent<PhotonView>();
			if (view == null) view = go.AddComponent<PhotonView>();
			view.viewID = ++lastViewID;
			view.owner = player;
			go.transform.position = position;
			go.transform.rotation = rotation;
			return go;
		});
	}

	/// <summary>
	/// This stub only destroys the local object, with no ownership check and nothing sent to other
	/// clients, unlike real PUN.
	/// </summary>
	public static void Destroy(GameObject go) => UnityEngine.Object.Destroy(go);

	// Host calls.
	public static void RegisterPrefab(string name, Func<GameObject> build) => prefabs[name] = build;

	// The server lets a player into the room only while it is open and has a free seat.
	public static void AddRemotePlayer(string name)
	{
		if (room == null || !room.open || room.PlayerCount >= room.MaxPlayers) return;
		var p = new PhotonPlayer(name, false);
		remotes.Add(p);
		Callback("OnPhotonPlayerConnected", p);
	}

	public static void RemoveRemotePlayer(string name)
	{
		PhotonPlayer p = remotes.FirstOrDefault(r => r.name == name);
		if (p == null) return;
		remotes.Remove(p);
		Callback("OnPhotonPlayerDisconnected", p);
	}

	public static void Reset()
	{
		prefabs.Clear();
		remotes.Clear();
		room = null;
		connected = false;
		playerName = "";
		automaticallySyncScene = false;
		lastViewID = 0;
	}

	internal static int RemoteCount => remotes.Count;

	// A callback reaches every enabled MonoBehaviour of every active object that has a method of that name,
	// taking the argument or nothing.
	static void Callback(string method, object arg = null)
	{
		foreach (GameObject go in Host.Objects.ToList())
		{
			if (go == null || !go.activeInHierarchy) continue;
			foreach (UnityEngine.MonoBehaviour mb in go.GetComponents<UnityEngine.MonoBehaviour>())
			{
				if (mb == null || !mb.enabled) continue;
				MethodInfo m = Find(mb.GetType(), method, p => p.Length == 1 || p.Length == 0);
				if (m != null) m.Invoke(mb, m.GetParameters().Length == 1 ? new[] { arg } : null);
			}
		}
	}

	internal static MethodInfo Find(Type t, string name, Func<ParameterInfo[], bool> fits)
	{
		for (; t != null && t != typeof(UnityEngine.MonoBehaviour); t = t.BaseType)
			foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				if (m.Name == name && fits(m.GetParameters())) return m;
		return null;
	}
}

public class Room
{
	public string name;
	public bool open = true, visible = true;
	public int MaxPlayers;
	public int PlayerCount => PhotonNetwork.room == this ? 1 + PhotonNetwork.RemoteCount : 0;
}

public class RoomOptions
{
	public byte MaxPlayers;
}

public class TypedLobby { }

public class PhotonPlayer
{
	readonly string remoteName;
	public readonly bool IsLocal;
	public PhotonPlayer(string name, bool isLocal) { remoteName = name; IsLocal = isLocal; }
	public string name => IsLocal ? PhotonNetwork.playerName : remoteName;
}

public enum PhotonTargets { All, Others, MasterClient, AllBuffered, OthersBuffered, AllViaServer, AllBufferedViaServer }

[AttributeUsage(AttributeTargets.Method)]
public class PunRPC : Attribute { }

public class PhotonView : UnityEngine.MonoBehaviour
{
	public int viewID;
	public PhotonPlayer owner;
	public bool isMine => owner == null || owner.IsLocal;

	// No other client exists: RPCs for others reach no one; those for everyone (or the master, when this
	// client is the master) run here on this object's components.
	public void RPC(string methodName, PhotonTargets target, params object[] parameters)
	{
		bool here = target == PhotonTargets.All || target == PhotonTargets.AllBuffered || target == PhotonTargets.AllViaServer
			|| target == PhotonTargets.AllBufferedViaServer || (target == PhotonTargets.MasterClient && PhotonNetwork.isMasterClient);
		if (!here) return;
		parameters = parameters ?? new object[0];
		bool called = false;
		foreach (UnityEngine.MonoBehaviour mb in GetComponents<UnityEngine.MonoBehaviour>())
		{
			MethodInfo m = PhotonNetwork.Find(mb.GetType(), methodName, p => p.Length == parameters.Length);
			if (m == null || !m.IsDefined(typeof(PunRPC), true)) continue;
			m.Invoke(mb, parameters.Length == 0 ? null : parameters);
			called = true;
		}
		if (!called) Debug.LogError("PhotonView with ID " + viewID + " has no [PunRPC] method " + methodName);
	}
}

public interface IPunObservable
{
	void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info);
}

public class PhotonStream
{
	readonly Queue<object> data = new Queue<object>();
	public bool isWriting { get; }
	public PhotonStream(bool write) { isWriting = write; }
	public void SendNext(object obj) => data.Enqueue(obj);
	public object ReceiveNext() => data.Dequeue();
}

public struct PhotonMessageInfo { }

namespace Photon
{
	public class MonoBehaviour : UnityEngine.MonoBehaviour
	{
		PhotonView view;
		public PhotonView photonView
		{
			get { if (view == null) view = GetComponent<PhotonView>(); return view; }
		}
	}

	public class PunBehaviour : MonoBehaviour
	{
		public virtual void OnConnectedToMaster() { }
		public virtual void OnPhotonRandomJoinFailed(object[] codeAndMsg) { }
		public virtual void OnCreatedRoom() { }
		public virtual void OnJoinedRoom() { }
		public virtual void OnLeftRoom() { }
		public virtual void OnPhotonPlayerConnected(PhotonPlayer newPlayer) { }
		public virtual void OnPhotonPlayerDisconnected(PhotonPlayer otherPlayer) { }
		public virtual void OnDisconnectedFromPhoton() { }
	}
}
