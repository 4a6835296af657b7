/*
 * Uses the same pooling scheme as BulletManager, but for 30 RocketController objects from the
 * Rocket resource, under an object named BulletManager_Rocket.
 */
using UnityEngine;

public class RocketManager : MonoBehaviour
{
    private static RocketManager instance = null;

    public static RocketManager CreateInstance()
    {
        GameObject o = new GameObject();
        RocketManager s = o.AddComponent<RocketManager>();
        o.name = "BulletManager_Rocket";
        s.CreateStack();
        return s;
    }

    public static RocketManager GetInstance()
    {
        if (instance == null)
        {
            // A manager found in the scene is used as it is, so its CreateStack must already have
            // run before Shot is called.
            instance = FindObjectOfType<RocketManager>();
        }

        if (instance == null)
        {
            instance = CreateInstance();
        }

        return instance;
    }

    private GOStack<RocketController> bullets;

    public void CreateStack()
    {
        bullets = new GOStack<RocketController>(Resources.Load("Rocket") as GameObject, 30, this.gameObject);
    }

    public void Shot(Vector3 from, Vector3 direction, PlayerBase player, float damage, float timeOffset = 0)
    {
        IBulletController controller = bullets.Get();
        // This is null only if the Rocket resource has no RocketController.
        if (controller != null)
        {
            controller.Launch(from, direction, player, damage, timeOffset);
        }
    }
}
