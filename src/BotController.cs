using UnityEngine;

/// <summary>
/// An enemy that walks on the ground plane to the local player and hits it when close.
/// </summary>
public class BotController : MonoBehaviour {
    private const float k_HitRange = 1.5f;

    public float offsetY = 0.5f;
    public float health;
    public float speed = 2f;
    public float damage = 5f;
    public float hitInterval = 1f;

    private float m_LastHit = float.NegativeInfinity;

    private void Start() {
        SetInitialHealth();
    }

    /// <summary>
    /// Three machine-gun bullets, and one more for each level id.
    /// </summary>
    public virtual void SetInitialHealth() {
        health = Constants.BULLET_DAMAGE * (3 + MatchInfo.instance.levelId);
    }

    private void Update() {
        PlayerBase target = GameController.instance != null ? GameController.instance.me : null;
        if (target == null) return;
        Vector3 toTarget = target.transform.position - transform.position;
        toTarget.y = 0;
        if (toTarget.sqrMagnitude > k_HitRange * k_HitRange) {
            transform.rotation = Quaternion.LookRotation(toTarget);
            transform.position += toTarget.normalized * speed * Time.deltaTime;
        } else if (Time.time - m_LastHit >= hitInterval) {
            m_LastHit = Time.time;
            target.Hit(damage, false, true, true);
        }
    }

    public void Hit(float damage) {
        if (health <= 0) return;
        health -= damage;
        if (health <= 0) Destroy(gameObject);
    }
}
