/*
 * A pickable item that, when picked up, calls the player's Hit with the negated shield amount and
 * asks for a 10-second respawn. Network sync is left to the base class.
 */
using UnityEngine;

public class ShieldPackController : PickableItem
{
    public float shield = 10;

    protected override void OnPickedUp(PlayerBase playerBase)
    {
        if (playerBase != null)
        {
            playerBase.Hit(-this.shield, true, false, true);
        }
    }

    protected override double GetRespawnTime()
    {
        return 10;
    }

    protected override void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
    {
        OnBasePhotonSerializeView(stream, info);
    }
}
