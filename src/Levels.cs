using UnityEngine;

/// <summary>
/// The match levels: id 0 is the tutorial, the others are points on the world map.
/// </summary>
public static class Levels {
    public enum LevelState {
        Locked,
        Opened,
        Completed
    }

    public class LevelInfo {
        public int id;
        public string sceneName;
        /// <summary>
        /// Index of the world map region; -1 keeps the level off the map.
        /// </summary>
        public int region;
        /// <summary>
        /// Position inside the region, from (0, 0) bottom-left to (1, 1) top-right.
        /// </summary>
        public Vector2 pointAtMapPosition;

        public LevelInfo(int id, string sceneName, int region, Vector2 pointAtMapPosition) {
            this.id = id;
            this.sceneName = sceneName;
            this.region = region;
            this.pointAtMapPosition = pointAtMapPosition;
        }

        public string GetTitle() {
            return Localizator.s("level_" + id);
        }

        public Sprite GetSprite() {
            return Resources.Load<Sprite>("Levels/" + sceneName);
        }

        /// <summary>
        /// The tutorial and the first map level are always open; any other opens when the level
        /// before it is completed.
        /// </summary>
        public LevelState GetState() {
            if (PlayerPrefs.GetInt(CompletedKey(id), 0) != 0) {
                return LevelState.Completed;
            }
            if (id <= 1 || PlayerPrefs.GetInt(CompletedKey(id - 1), 0) != 0) {
                return LevelState.Opened;
            }
            return LevelState.Locked;
        }
    }

    // Callers compare levels by reference, so these objects are the only ones handed out.
    private static LevelInfo[] m_List = new LevelInfo[] {
        new LevelInfo(0, "tutorial", -1, Vector2.zero),
        new LevelInfo(1, "level1-1", 0, new Vector2(0.2f, 0.3f)),
        new LevelInfo(2, "level1-2", 0, new Vector2(0.5f, 0.6f)),
        new LevelInfo(3, "level1-3", 0, new Vector2(0.8f, 0.4f)),
        new LevelInfo(4, "level2-1", 1, new Vector2(0.3f, 0.5f)),
        new LevelInfo(5, "level2-2", 1, new Vector2(0.7f, 0.3f))
    };

    private static string CompletedKey(int id) {
        return "levelCompleted_" + id;
    }

    public static LevelInfo[] GetList() {
        return m_List;
    }

    /// <summary>
    /// Null for an unknown id.
    /// </summary>
    public static LevelInfo GetLevel(int id) {
        foreach (LevelInfo level in m_List) {
            if (level.id == id) {
                return level;
            }
        }
        return null;
    }

    /// <summary>
    /// Id of the last level in the list that is not locked.
    /// </summary>
    public static int GetLastOpened() {
        int last = 0;
        foreach (LevelInfo level in m_List) {
            if (level.GetState() != LevelState.Locked) {
                last = level.id;
            }
        }
        return last;
    }

    public static void SetCompleted(int id) {
        PlayerPrefs.SetInt(CompletedKey(id), 1);
    }
}
