/*
 * Uses the same pooling scheme as BulletManager, but for ImpulseController objects from the
 * Impulse resource, with 10 made up front.
 */
using UnityEngine;

public class ImpulseManager : MonoBehaviour
{
    private static ImpulseManager instance = null;

    public static ImpulseManager CreateInstance()
    {
        GameObject o = new GameObject();
        ImpulseManager s = o.AddComponent<ImpulseManager>();
        o.name = "ImpulseManager_Impulse";
        s.CreateStack();
        return s;
    }

    public static ImpulseManager GetInstance()
    {
        if (instance == null)
        {
            // Unlike BulletManager, a manager found in the scene is returned without building its
            // pool, so CreateStack must already have run on it before Shot is called.
            instance = FindObjectOfType<ImpulseManager>();
        }

        if (instance == null)
        {
            instance = CreateInstance();
        }

        return instance;
    }

    private GOStack<ImpulseController> bullets;

    public void CreateStack()
    {
        bullets = new GOStack<ImpulseController>(Resources.Load("Impulse") as GameObject, 10, this.gameObject);
    }

    public void Shot(Vector3 from, Vector3 direction, PlayerBase player, float damage, float timeOffset = 0)
    {
        // The pool grows past 10 when every impulse is still active.
        IBulletController controller = bullets.Get();
        if (controller != null)
        {
            controller.Launch(from, direction, player, damage, timeOffset);
        }
    }
}
