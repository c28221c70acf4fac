/// <summary>
/// Kinds of power-up, numbered implicitly from GEM as 0 to BATS as 7.
/// </summary>
public enum PowerUpType
{
    GEM,
    COINS,
    MULTIPLIER,
    SHIELD_PATH,
    SHIELD_DURATION,
    SUPER_RUN,
    SCORPIONS,
    BATS
};
