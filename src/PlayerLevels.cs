using System;

/// <summary>
/// Player levels by experience, from level 0 at 0 exp upwards.
/// </summary>
public static class PlayerLevels {
    public class LevelInfo {
        public int level;
        public long exp;
        public float speed;
        public int health;
        public int shield;

        public LevelInfo(int level, long exp, float speed, int health, int shield) {
            this.level = level;
            this.exp = exp;
            this.speed = speed;
            this.health = health;
            this.shield = shield;
        }
    }

    private static LevelInfo[] m_List = new LevelInfo[] {
        new LevelInfo(0, 0, 5f, 100, 50),
        new LevelInfo(1, 100, 5.2f, 110, 55),
        new LevelInfo(2, 300, 5.4f, 120, 60),
        new LevelInfo(3, 600, 5.6f, 130, 65),
        new LevelInfo(4, 1000, 5.8f, 140, 70),
        new LevelInfo(5, 1500, 6f, 150, 75)
    };

    /// <summary>
    /// The highest level reached with this much experience.
    /// </summary>
    public static LevelInfo GetLevel(long exp) {
        LevelInfo result = m_List[0];
        foreach (LevelInfo info in m_List) {
            if (info.exp <= exp) {
                result = info;
            }
        }
        return result;
    }

    /// <summary>
    /// The level after GetLevel(exp). At the top level it is a copy of the top level with an exp
    /// above the top's, so the bars' (exp - cur.exp) / (next.exp - cur.exp) never divides by zero:
    /// empty on reaching the top level, full past it.
    /// </summary>
    public static LevelInfo GetNextLevel(long exp) {
        LevelInfo current = GetLevel(exp);
        if (current.level + 1 < m_List.Length) {
            return m_List[current.level + 1];
        }
        return new LevelInfo(current.level, Math.Max(exp, current.exp + 1), current.speed, current.health, current.shield);
    }
}
