using UnityEngine;

public class ImpulseController : IBulletController {

    /// <summary>
    /// Per-tick displacement, set to the unit forward vector after LookAt, so the bullet moves one
    /// world unit per physics step.
    /// </summary>
    Vector3 step;
    float stepM;
    
    private TrailRenderer m_TrailRenderer;
    /// <summary>
    /// Finds the child TrailRenderer on first access and caches it.
    /// </summary>
    public TrailRenderer trailRenderer {
        get {
            if (m_TrailRenderer == null) {
                m_TrailRenderer = GetComponentInChildren<TrailRenderer>();
            }
            return m_TrailRenderer;
        }
    }
    
    void FixedUpdate() {
        
        // No movement while the game is paused.
        if(Time.timeScale==0)
            return;
            
        if(stepM>0)
            transform.position += step;
    
    }

    public override void Hide() {
        gameObject.SetActive (false);
    }

    public override void Launch(Vector3 from, Vector3 direction, PlayerBase player, float damage, float timeOffset = 0) {
        this.player = player;
        this.damage = damage;
        gameObject.layer = 10;
        transform.position = from;
        transform.LookAt (from + direction);

        step = transform.forward;
        stepM = step.magnitude;

        // Converts the time offset into physics steps and advances the bullet by that many; e.g.
        // 0.04 s with fixedDeltaTime 0.02 moves it two units ahead.
        transform.position += step * ( timeOffset / Time.fixedDeltaTime );

        // Clearing first keeps a reused bullet from drawing a trail from its last position.
        trailRenderer.Clear ();
        gameObject.SetActive (true);

        // Drops any pending Hide from an earlier launch, so this flight gets the full three
        // seconds.
        CancelInvoke();
        Invoke("Hide",3f);

    }
}
