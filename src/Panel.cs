/*
 * Base for UI panels whose visibility is the active state of their own game object.
 */
using UnityEngine;
using UnityEngine.UI;

public abstract class Panel : MonoBehaviour {
    public virtual void Show() {
        gameObject.SetActive(true);
    }
    public virtual void Hide() {
        gameObject.SetActive(false);
    }

    public bool IsVisible() {
        return gameObject.activeSelf;
    }
}
