/// <summary>
/// Settings of the next match, filled in by the menu before the GameLoader scene loads.
/// </summary>
public class MatchInfo {
    public enum ConnectionType {
        Offline,
        JoinRandomOrCreate
    }

    private static MatchInfo m_Instance = null;
    /// <summary>
    /// Created on first read with Default values; the one object then outlives scene loads, since a
    /// static field holds it.
    /// </summary>
    public static MatchInfo instance {
        get {
            if (m_Instance == null) {
                m_Instance = new MatchInfo().Default();
            }
            return m_Instance;
        }
    }

    public ConnectionType connectionType;
    public int maxPlayers;
    /// <summary>
    /// GameController starts an online match once the room holds this many players; maxPlayers
    /// sizes the room it creates.
    /// </summary>
    public int minPlayers;
    public int levelId;

    /// <summary>
    /// Resets every field and returns this, so it chains with the setters, e.g.
    /// MatchInfo.instance.Default().SetLevel(3).
    /// </summary>
    public MatchInfo Default() {
        connectionType = ConnectionType.Offline;
        maxPlayers = 2;
        minPlayers = 2;
        levelId = 0;
        return this;
    }

    public MatchInfo SetConnectionType(ConnectionType type) {
        connectionType = type;
        return this;
    }

    public MatchInfo SetMaxPlayers(int count) {
        maxPlayers = count;
        return this;
    }

    public MatchInfo SetMinPlayers(int count) {
        minPlayers = count;
        return this;
    }

    public MatchInfo SetLevel(int id) {
        levelId = id;
        return this;
    }
}
