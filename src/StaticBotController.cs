/*
 * A bot whose starting health is a fixed value set in the inspector, 10 by default.
 */
using UnityEngine;

public class StaticBotController : BotController
{
    public float initialHealth = 10f;

    public override void SetInitialHealth()
    {
        health = initialHealth;
    }
}
