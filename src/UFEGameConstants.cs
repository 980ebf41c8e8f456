/*
 * Stores and reads the knockout match number in PlayerPrefs, giving zero when it was never set.
 */
using UnityEngine;

public class UFEGameConstants
{
    public static int getKnockoutMatchNumber()
    {
        return PlayerPrefs.GetInt("KnockoutMatchNumber", 0);
    }

    public static void setKnockoutMatchNumber(int matchNumber)
    {
        PlayerPrefs.SetInt("KnockoutMatchNumber", matchNumber);
    }
}
