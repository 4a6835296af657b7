// Stands in for Photon PUN's PhotonView, Photon.MonoBehaviour, PhotonStream, PhotonMessageInfo and the PunRPC attribute.
using System;
using System.Collections.Generic;

public class PhotonView : UnityEngine.MonoBehaviour {
    // 0 for scene objects (owned by this client, the only one and so the master), else the player.
    public int ownerId;

    public bool isMine {
        get { return ownerId == 0 || ownerId == PhotonNetwork.LocalPlayerId; }
    }

    // Nobody else is in the room, so "Others" reach no one.
    public void RPC(string methodName, PhotonTargets target, params object[] args) {
        if (target == PhotonTargets.Others) return;
        bool found = false;
        foreach (UnityEngine.MonoBehaviour behaviour in GetComponents<UnityEngine.MonoBehaviour>()) {
            found |= PhotonHandler.Call(behaviour, methodName, args, true);
        }
        if (!found) {
            UnityEngine.Debug.LogError("PhotonView on " + name + " has no [PunRPC] method " + methodName);
        }
    }
}

[AttributeUsage(AttributeTargets.Method)]
public class PunRPC : Attribute {
}

public class PhotonStream {
    private readonly List<object> m_Data;
    private int m_Read;

    public bool isWriting { get; private set; }

    public PhotonStream(bool write, object[] incoming = null) {
        isWriting = write;
        m_Data = new List<object>(incoming ?? new object[0]);
    }

    public void SendNext(object value) {
        m_Data.Add(value);
    }

    public object ReceiveNext() {
        return m_Data[m_Read++];
    }
}

public struct PhotonMessageInfo {
}

namespace Photon {
    public class MonoBehaviour : UnityEngine.MonoBehaviour {
        public PhotonView photonView {
            get { return GetComponent<PhotonView>(); }
        }
    }
}
