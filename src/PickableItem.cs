using UnityEngine;

/// <summary>
/// A pick-up taken by a player walking into it (layer 8); it hides and comes back after
/// GetRespawnTime() seconds.
/// </summary>
public abstract class PickableItem : Photon.MonoBehaviour {
    private bool m_Picked;

    protected abstract void OnPickedUp(PlayerBase playerBase);

    protected abstract double GetRespawnTime();

    protected abstract void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info);

    private void OnTriggerEnter(Collider other) {
        if (m_Picked || other.gameObject.layer != 8) return;
        OnPickedUp(other.GetComponent<PlayerBase>());
        SetPicked(true);
        // Invoke still fires while the object is inactive.
        Invoke("Respawn", (float)GetRespawnTime());
    }

    private void Respawn() {
        SetPicked(false);
    }

    private void SetPicked(bool picked) {
        m_Picked = picked;
        gameObject.SetActive(!picked);
    }

    protected void OnBasePhotonSerializeView(PhotonStream stream, PhotonMessageInfo info) {
        if (stream.isWriting) {
            stream.SendNext(m_Picked);
        } else {
            bool picked = (bool)stream.ReceiveNext();
            if (picked != m_Picked) SetPicked(picked);
        }
    }
}
