/*
 * When ResetState is called, hides the weapon on the model of GameController.instance.me.
 */
using UnityEngine;

public class ImpulseGunResetState : MonoBehaviour {

    public void ResetState()
    {
        GameController.instance.me.playerModel.SetWeaponActive(false);
    }
}
