/*
 * Maps each power-up's upgrade level, read from UserData, to its gameplay value. Each power-up has
 * a fixed six-entry table, and every public getter passes its level and table to one shared
 * clamped lookup.
 */
using UnityEngine;

public class GameplayData
{
    /// <summary>
    /// Each table holds six entries for levels 0 to 5. For example, index 2 of the gem table gives
    /// 10.
    /// </summary>
    private static int[] powerUpGemValues = new int[] { 1, 5, 10, 15, 20, 25 };
    private static int[] powerUpCoinsValues = new int[] { 0, 20, 40, 60, 80, 100 };
    private static int[] powerUpMultiplierValues = new int[] { 1, 2, 4, 8, 15, 25 };
    private static int[] powerUpShieldPathValues = new int[] { 1, 10, 15, 25, 35, 50 };
    /// <summary>
    /// Leo uses this value as the number of hits one shield absorbs.
    /// </summary>
    private static int[] powerUpShieldDurationValues = new int[] { 1, 2, 3, 4, 5, 6 };
    private static int[] powerUpSuperRunValues = new int[] { 1, 20, 40, 60, 80, 100 };
    private static int[] powerUpScorpionsValues = new int[] { 0, 5, 10, 15, 20, 25 };
    private static int[] powerUpBatsValues = new int[] { 0, 5, 10, 15, 20, 25 };

    public static int PowerUpGemValue()
    {
        return GetPowerUpValue(UserData.powerUpGemLevel, powerUpGemValues);
    }

    public static int PowerUpCoinsValue()
    {
        return GetPowerUpValue(UserData.powerUpCoinsLevel, powerUpCoinsValues);
    }

    public static int PowerUpMultiplierValue()
    {
        return GetPowerUpValue(UserData.powerUpMultiplierLevel, powerUpMultiplierValues);
    }

    public static int PowerUpShieldPathValue()
    {
        return GetPowerUpValue(UserData.powerUpShieldPathLevel, powerUpShieldPathValues);
    }

    public static int PowerUpShieldDurationValue()
    {
        return GetPowerUpValue(UserData.powerUpShieldDurationLevel, powerUpShieldDurationValues);
    }

    public static int PowerUpSuperRunValue()
    {
        return GetPowerUpValue(UserData.powerUpSuperRunLevel, powerUpSuperRunValues);
    }

    public static int PowerUpScorpionsValue()
    {
        return GetPowerUpValue(UserData.powerUpScorpionsLevel, powerUpScorpionsValues);
    }

    public static int PowerUpBatsValue()
    {
        return GetPowerUpValue(UserData.powerUpBatsLevel, powerUpBatsValues);
    }


    private static int GetPowerUpValue(int level, int[] powerUpValues)
    {
        // A level at or past the table's end returns the last entry. So level 7 on the multiplier
        // table gives 25, and further levels add nothing.
        if (level >= powerUpValues.Length)
            return powerUpValues[powerUpValues.Length - 1];
        return powerUpValues[level];
    }
}
