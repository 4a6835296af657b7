using UnityEngine;

/// <summary>
/// The player's body; its weapon object shows while a weapon charges.
/// </summary>
public class PlayerModel : MonoBehaviour {
    public GameObject weapon;

    public void SetWeaponActive(bool active) {
        if (weapon != null) weapon.SetActive(active);
    }
}
