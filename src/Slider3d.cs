/*
 * Shows a fraction by stretching the x scale of its first child, with initialScale as the scale
 * for a value of 1.
 */
using UnityEngine;

public class Slider3d : MonoBehaviour {
    Transform m_Slider;
    private float initialScale = 1f;
    public Transform slider {
        get {
            // Looks up the child and records its starting x scale the first time the property is
            // read.
            if (m_Slider == null) {
                m_Slider = transform.GetChild(0);
                initialScale = slider.localScale.x;
            }
            return m_Slider;
        }
    }

    public void SetValue(float value) {
        slider.localScale = new Vector3(initialScale*value,slider.localScale.y,slider.localScale.z);
    }
}
