/*
 * Moves a pooled bullet in a straight line, one unit per physics step, from the moment Launch
 * places and activates it until Hide deactivates it three seconds later.
 */
using UnityEngine;

public class BulletController : IBulletController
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

        // stepM stays 0 until the first Launch, so an object that was never launched does not
        // move.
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
        
        // Converts a time delay into steps: with timeOffset 0.04 and a 0.02 s fixed step, the
        // bullet starts 2 units ahead.
        transform.position += step*(timeOffset/Time.fixedDeltaTime);

        if (trailRenderer != null) trailRenderer.Clear();
        gameObject.SetActive(true);
        // Drops any Hide still pending from the object's previous use, so a reused bullet gets its
        // full three seconds.
        CancelInvoke();
        Invoke("Hide", 3);
    }
}
