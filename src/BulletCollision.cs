/*
 * Reacts when a pooled projectile's trigger touches another collider: on layer 11 it stops at
 * objects tagged Solid and damages objects tagged Destructable, and on layer 13 it damages a bot
 * and, offline, counts a kill for the shooter. Damage and shooter come from the IBulletController
 * on the same object. Deactivating the projectile returns it to its GOStack pool for reuse.
 */
using UnityEngine;

public class BulletCollision : MonoBehaviour
{
    private IBulletController m_BulletController;

    /// <summary>
    /// The controller is found on first use and cached, and the branches below assume it exists.
    /// </summary>
    public IBulletController bulletController
    {
        get
        {
            if (m_BulletController == null)
            {
                m_BulletController = GetComponent<IBulletController>();
            }
            return m_BulletController;
        }
    }
    
    void OnTriggerEnter(Collider other)
    {
        if (other.transform.gameObject.layer == 11)
        {
            if (other.gameObject.CompareTag("Solid"))
            {
                if (bulletController.GetType() == typeof(RocketController))
                {
                    Dordevel.SoundManager.Play("rocket_explosion", false);
                }
                this.gameObject.SetActive(false);
            }

            if (other.gameObject.CompareTag("Destructable"))
            {
                if (bulletController.GetType() == typeof(RocketController))
                {
                    Dordevel.SoundManager.Play("rocket_explosion", false);
                }
                // The object is deactivated before the hit, but the method keeps running, so the
                // damage call still happens.
                this.gameObject.SetActive(false);
                DestructableItem destructableScript = other.transform.gameObject.GetComponent<DestructableItem>();
                destructableScript.Hit(bulletController.damage);
            }
        }

        if (other.transform.gameObject.layer == 13 && bulletController.player != null)
        {
            if (bulletController.GetType() == typeof(RocketController))
            {
                Dordevel.SoundManager.Play("rocket_explosion", false);
            }
            // When offline, a kill is counted on every layer-13 hit, before any BotController is
            // looked for and whether or not one is found.
            if (PhotonNetwork.offlineMode) bulletController.player.kills++;
            this.gameObject.SetActive(false);
            BotController botController = other.transform.gameObject.GetComponent<BotController>();
            if (botController != null)
            {
                botController.Hit(bulletController.damage);
            }
        }
    }
}
