/*
 * Flies a pooled rocket straight ahead, one unit per physics step, from Launch until the
 * three-second Hide deactivates it. BulletCollision checks for this type to play the explosion
 * sound.
 */
using UnityEngine;

public class RocketController : IBulletController
{
    private Vector3 step;
    private float stepM;

    private TrailRenderer m_TrailRenderer;

    public TrailRenderer trailRenderer
    {
        get
        {
            if (m_TrailRenderer == null)
            {
                m_TrailRenderer = GetComponentInChildren<TrailRenderer>();
            }
            return m_TrailRenderer;
        }
    }

    void FixedUpdate()
    {
        if (Time.timeScale == 0) return;

        if (stepM > 0)
        {
            transform.position += step;
        }
    }

    public override void Hide()
    {
        this.gameObject.SetActive(false);
    }

    public override void Launch(Vector3 from, Vector3 direction, PlayerBase player, float damage, float timeOffset = 0)
    {
        this.player = player;
        this.damage = damage;
        
        this.gameObject.layer = 10;

        transform.position = from;
        transform.LookAt(from + direction);
        step = transform.forward;
        this.stepM = step.magnitude;

        // Advances the start by timeOffset divided by the fixed step, so 0.06 s over a 0.02 s step
        // puts the rocket 3 units ahead.
        transform.position += step * (timeOffset / Time.fixedDeltaTime);

        // Clearing the trail stops a reused rocket from drawing a line from where it last
        // vanished.
        if (trailRenderer != null) trailRenderer.Clear();
        gameObject.SetActive(true);
        CancelInvoke();
        Invoke("Hide", 3);
    }
}
