using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows a number on the Text beside it; a new number is counted up or down to over ten frames.
/// </summary>
public class Counter : MonoBehaviour {
    private const int STEPS = 10;

    private Text m_Text;
    private long m_Number;
    private long m_Shown;
    private long m_Step = 1;
    private Func<long, string> m_Formatter;

    public long number {
        get { return m_Number; }
        set {
            m_Number = value;
            m_Step = Math.Max(1, Math.Abs(m_Number - m_Shown) / STEPS);
        }
    }

    public void ForceSetNumber(long value) {
        m_Number = value;
        m_Shown = value;
        Redraw();
    }

    public void SetFormatter(Func<long, string> formatter) {
        m_Formatter = formatter;
        Redraw();
    }

    private void Update() {
        if (m_Shown != m_Number) {
            if (m_Shown < m_Number) {
                m_Shown = Math.Min(m_Shown + m_Step, m_Number);
            } else {
                m_Shown = Math.Max(m_Shown - m_Step, m_Number);
            }
            Redraw();
        }
    }

    private void Redraw() {
        // Looked up here rather than in Awake, since the counter may be set while still inactive.
        if (m_Text == null) {
            m_Text = GetComponent<Text>();
        }
        if (m_Text != null) {
            m_Text.text = m_Formatter != null ? m_Formatter(m_Shown) : m_Shown.ToString();
        }
    }
}
