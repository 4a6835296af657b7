/*
 * Common base for pooled projectiles: Launch sets damage and player, which the collision code
 * reads on impact, and Hide ends the projectile's use.
 */
using UnityEngine;

public abstract class IBulletController : MonoBehaviour
{
    public float damage { get; protected set; }

    public PlayerBase player { get; protected set; }

    public abstract void Launch(Vector3 from, Vector3 direction, PlayerBase player, float damage, float timeOffset = 0);

    public abstract void Hide();
}
