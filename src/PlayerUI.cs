/*
 * Shows the health and shield bars only in online play: Start hides both offline, and the setters
 * ignore values offline or when a bar is unassigned. Values go straight to Slider3d.SetValue as
 * fractions.
 */
using UnityEngine;

public class PlayerUI : MonoBehaviour {
    public Slider3d healthBar;
    public Slider3d shieldBar;

    void Start() {
        if (PhotonNetwork.offlineMode) {
            healthBar.gameObject.SetActive(false);
            shieldBar.gameObject.SetActive(false);
        } else {
            healthBar.gameObject.SetActive(true);
            shieldBar.gameObject.SetActive(true);
        }
       
    }

    public  void SetHealth(float value) {
        if (!PhotonNetwork.offlineMode && healthBar != null) {
            healthBar.SetValue(value);
        }
    }

    public void SetShield(float value) {
        if (!PhotonNetwork.offlineMode && shieldBar != null) {
            shieldBar.SetValue(value);
        }
    }
}
