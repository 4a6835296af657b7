using UnityEngine;

/// <summary>
/// A crate that breaks into falling pieces (its BoxSplitter) when its health runs out.
/// </summary>
public class DestructableItem : MonoBehaviour {
    public float health = 10;

    private bool m_Broken;

    public void Hit(float damage) {
        if (m_Broken) return;
        health -= damage;
        if (health > 0) return;
        m_Broken = true;
        BoxSplitter splitter = GetComponent<BoxSplitter>();
        if (splitter != null) {
            splitter.Explode();
            // The pieces let bullets through.
            GetComponent<Collider>().enabled = false;
        } else {
            Destroy(gameObject);
        }
    }
}
