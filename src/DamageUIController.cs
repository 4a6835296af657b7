/*
 * Flashes a fading image. Show restarts it at full opacity only once the flash has faded below
 * half, and Update lowers alpha by 0.01 per frame, hiding the image at zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class DamageUIController : MonoBehaviour {
    private UnityEngine.UI.Image m_Image;
    private float alpha = 0;

    public void Show() {
        if (m_Image == null) {
           m_Image = GetComponent<UnityEngine.UI.Image>();
        }
        if (alpha < 0.5f)
        {
            alpha = 1;
            gameObject.SetActive(true);
            m_Image.color = Color.white;
        } 
    }

    void Update() {
        if (alpha > 0) {
            m_Image.color = new Color(m_Image.color.r, m_Image.color.g, m_Image.color.b, alpha);
            alpha -= 0.01f;     
        } else {
            gameObject.SetActive(false);
        }
    }
}
