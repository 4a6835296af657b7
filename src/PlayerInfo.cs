using UnityEngine;

/// <summary>
/// The player's balances and weapon levels, kept in PlayerPrefs.
/// </summary>
public static class PlayerInfo {
    public enum Param {
        Coins,
        Crystals,
        Energy,
        Experience
    }

    private const string DEFAULTS_KEY = "defaultsSet";

    public static float Get(Param param, bool log = true) {
        float value = PlayerPrefs.GetFloat(param.ToString(), 0);
        if (log) {
            Debug.Log("PlayerInfo " + param + " = " + value);
        }
        return value;
    }

    public static void Add(Param param, float value) {
        PlayerPrefs.SetFloat(param.ToString(), Get(param, false) + value);
    }

    /// <summary>
    /// Gives the starting balances on the first run only.
    /// </summary>
    public static void SetDefaults() {
        if (PlayerPrefs.HasKey(DEFAULTS_KEY)) {
            return;
        }
        PlayerPrefs.SetInt(DEFAULTS_KEY, 1);
        PlayerPrefs.SetFloat(Param.Coins.ToString(), 150);
        PlayerPrefs.SetFloat(Param.Crystals.ToString(), 5);
        PlayerPrefs.SetFloat(Param.Energy.ToString(), 30);
        PlayerPrefs.SetFloat(Param.Experience.ToString(), 0);
    }

    /// <summary>
    /// Null for a weapon that cannot be upgraded (the chainsaw).
    /// </summary>
    public static WeaponLevel.WeaponLevelInfo GetWeaponLevel(Weapons.Type type) {
        return WeaponLevel.Get(type, PlayerPrefs.GetInt("weaponLevel_" + type, 0));
    }

    public static void SetWeaponLevel(Weapons.Type type, int level) {
        PlayerPrefs.SetInt("weaponLevel_" + type, level);
    }
}
