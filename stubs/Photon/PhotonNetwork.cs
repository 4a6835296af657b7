// Stands in for Photon PUN's PhotonNetwork and room types: a server where this player is alone, answering by callbacks.
using UnityEngine;

public static class PhotonNetwork {
    // ownerId of everything this client makes.
    public const int LocalPlayerId = 1;

    public static bool offlineMode { get; set; }
    public static Room room { get; private set; }

    public static bool ConnectUsingSettings(string gameVersion) {
        PhotonHandler.Send("OnConnectedToMaster");
        return true;
    }

    // The server never has an open room.
    public static bool JoinRandomRoom() {
        object[] codeAndMsg = { (short)32760, "No match found" };
        PhotonHandler.Send("OnPhotonRandomJoinFailed", new object[] { codeAndMsg });
        return true;
    }

    // No opponent ever joins, so the room holds this player only.
    public static bool CreateRoom(string roomName, RoomOptions options, TypedLobby lobby) {
        room = new Room(options != null ? options.MaxPlayers : 0);
        PhotonHandler.Send("OnCreatedRoom");
        PhotonHandler.Send("OnJoinedRoom");
        return true;
    }

    public static bool LeaveRoom() {
        if (room == null) return false;
        room = null;
        PhotonHandler.Send("OnLeftRoom");
        return true;
    }

    public static GameObject Instantiate(string prefabName, Vector3 position, Quaternion rotation, byte group) {
        GameObject prefab = Resources.Load(prefabName) as GameObject;
        if (prefab == null) {
            Debug.LogError("PhotonNetwork.Instantiate: no prefab Resources/" + prefabName);
            return null;
        }
        GameObject go = Object.Instantiate(prefab);
        go.transform.position = position;
        go.transform.rotation = rotation;
        foreach (PhotonView view in go.GetComponentsInChildren<PhotonView>(true)) {
            view.ownerId = LocalPlayerId;
        }
        return go;
    }

    // Called when the handler goes (the engine is reset): the connection goes with it.
    internal static void Disconnect() {
        room = null;
    }
}

public class Room {
    public int PlayerCount { get; private set; }
    public int MaxPlayers { get; private set; }

    public Room(int maxPlayers) {
        PlayerCount = 1;
        MaxPlayers = maxPlayers;
    }
}

public class RoomOptions {
    public byte MaxPlayers;
}

public class TypedLobby {
    public static readonly TypedLobby Default = new TypedLobby();
}

public enum PhotonTargets { All, Others, MasterClient }
