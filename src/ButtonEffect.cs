/*
 * Makes a button look pressed by shifting its direct children 10 units down on pointer down and
 * putting them back on pointer up or exit.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

[RequireComponent(typeof(Button))]
public class ButtonEffect : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerExitHandler {
    private Button m_Button;
    private RectTransform[] m_Childs;
    private Vector2[] m_Apos;
    private Vector2 offset = new Vector2(0, -10);

    private void Start() {
        m_Button = GetComponent<Button>();
        m_Childs = new RectTransform[transform.childCount];
        m_Apos = new Vector2[transform.childCount];
        int i = 0;
        // Children are cached in hierarchy order, so index i pairs each RectTransform with its
        // resting anchored position. Children added after Start are not moved.
        foreach (Transform t in transform) {
            m_Childs[i] = t.GetComponent<RectTransform>();
            m_Apos[i] = m_Childs[i].anchoredPosition;
            ++i;
        }
    }

    public void OnPointerDown(PointerEventData eventData) {
        int i = 0;
        foreach (RectTransform tr in m_Childs) {
            tr.anchoredPosition = m_Apos[i] + offset;
            ++i;
        }
    }

    public void OnPointerUp(PointerEventData eventData) {
        Exit();
    }

    /// <summary>
    /// Exit restores the children too, so dragging off a held button doesn't leave it sunk.
    /// </summary>
    public void OnPointerExit(PointerEventData eventData) {
        Exit();
    }

    private void Exit() {
        int i = 0;
        foreach (RectTransform tr in m_Childs) {
            tr.anchoredPosition = m_Apos[i];
            ++i;
        }
    }
}
