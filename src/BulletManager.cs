/*
 * Keeps one scene-wide pool of 50 bullets loaded from the Bullet resource. GetInstance finds or
 * builds the manager, and Shot takes a free bullet from the pool and launches it.
 */
using UnityEngine;

public class BulletManager : MonoBehaviour
{
    private static BulletManager instance = null;

    public static BulletManager CreateInstance()
    {
        GameObject o = new GameObject();
        BulletManager s = o.AddComponent<BulletManager> ();
        o.name = "BulletManager_Bullet";
        // The pool must exist before Shot is called, because Shot uses it without a check.
        s.CreateStack ();
        return s;
    }

    /// <summary>
    /// An instance found in the scene gets its pool here if it has none yet, as Shot needs it.
    /// </summary>
    public static BulletManager GetInstance()
    {
        if (instance == null)
        {
            instance = FindObjectOfType<BulletManager>();
            if (instance != null && instance.bullets == null)
            {
                instance.CreateStack();
            }
        }

        if (instance == null)
        {
            instance = CreateInstance();
        }

        return instance;
    }

    private GOStack<BulletController> bullets;

    public void CreateStack()
    {
        bullets = new GOStack<BulletController>(Resources.Load("Bullet") as GameObject, 50, this.gameObject);
    }

    public void Shot (Vector3 from, Vector3 direction, PlayerBase player, float damage, float timeOffset = 0)
    {
        IBulletController controller = bullets.Get();
        // This is null when the pooled object has no BulletController component. Launch activates
        // the bullet, which takes it out of the pool's free set.
        if (controller != null)
        {
            controller.Launch(from, direction, player, damage, timeOffset);
        }
    }
}
