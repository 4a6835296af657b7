/// <summary>
/// Damage per hit and the player's full health and shield. Rockets deal ROCKET_DAMAGE*10 and
/// impulses IMPULSE_DAMAGE*20 (see Weapons).
/// </summary>
public static class Constants {
    public const float CHAINSAW_DAMAGE = 10f;
    public const float BULLET_DAMAGE = 5f;
    public const float SHOTGUN_DAMAGE = 6f;
    public const float ROCKET_DAMAGE = 4f;
    public const float IMPULSE_DAMAGE = 3f;
    public const float PLAYER_HEALTH = 100f;
    public const float PLAYER_SHIELD = 50f;
}
