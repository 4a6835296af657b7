using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Currency icons from Resources "Icons/&lt;name&gt;", loaded once.
/// </summary>
public static class ResourceLoader {
    public enum Icon {
        Coin,
        Crystal,
        Energy
    }

    private static Dictionary<Icon, Sprite> m_Cache = new Dictionary<Icon, Sprite>();

    public static Sprite Get(Icon icon) {
        Sprite sprite;
        // A destroyed sprite compares equal to null, so it is loaded again.
        if (!m_Cache.TryGetValue(icon, out sprite) || sprite == null) {
            sprite = Resources.Load<Sprite>("Icons/" + icon);
            m_Cache[icon] = sprite;
        }
        return sprite;
    }
}
