using UnityEngine;

/// <summary>
/// Gives its gun, with a full pack of ammo, to the player who picks it up.
/// </summary>
public class WeaponPackController : PickableItem {
    public Weapons.Type weapon = Weapons.Type.MachineGun;

    protected override void OnPickedUp(PlayerBase playerBase) {
        if (playerBase != null) playerBase.SetWeapon(weapon);
    }

    protected override double GetRespawnTime() {
        return 10;
    }

    protected override void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info) {
        OnBasePhotonSerializeView(stream, info);
    }
}
