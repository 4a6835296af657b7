/*
 * A pickup that glides to the player and credits its coin, crystal and experience values. Touching
 * a layer 8 collider or a 15 second timer sets the target, and Update then closes in and pays out.
 */
using UnityEngine;
using Dordevel;

public class CoinController : MonoBehaviour {
    public float coins = 0;
    public float crystals = 0;
    public float expa = 0;

    private Transform m_Target;

    private void OnEnable() {
        m_Target = null;
        Invoke("PickUp", 15);
    }

    private void OnDisable() {
        CancelInvoke();
    }

    void OnTriggerEnter(Collider other) {
        if (m_Target == null) {
            if (other.gameObject.layer == 8) {
                m_Target = GameController.instance.me.transform;
            }
        }
    }

    void Update() {
        if (m_Target!=null) {
            // Moves a tenth of the remaining offset per frame, on x and z only. From 20 units away
            // the first step is 2.
            Vector3 vect = (m_Target.position - transform.position)/10;
            transform.position += new Vector3(vect.x, 0, vect.z);
            Vector3 vect2 = m_Target.position - transform.position;
            vect2.y = 0;
            // Within one unit horizontally, the reward is paid and the pickup deactivates, which
            // also cancels its timer through OnDisable.
            if (vect2.sqrMagnitude < 1) {
                SoundManager.Play("Pickup_Coin", false, true);
                if (coins != 0 || crystals != 0) {
                    PlayerInfo.Add(PlayerInfo.Param.Coins, coins);
                    PlayerInfo.Add(PlayerInfo.Param.Crystals, crystals);
                    UIController.GetInstance().UpdateMoneyInfo();
                }
                if (expa != 0) {
                    PlayerInfo.Add(PlayerInfo.Param.Experience, expa);
                    UIController.GetInstance().UpdateLevelInfo();
                }
                    gameObject.SetActive(false);
                m_Target = null;
            }
        }
    }

    void PickUp() {
        CancelInvoke();
        m_Target = GameController.instance.me.transform;
    }
}
