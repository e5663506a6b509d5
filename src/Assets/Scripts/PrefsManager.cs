/*
 * Keeps shop progress in PlayerPrefs under fixed keys: selected gun, total cash, and one status
 * per gun keyed by its ID; unset keys read as 0.
 */
using UnityEngine;

public static class PrefsManager
{
    public const int unLocked = 1;

    public static int getSelectedGun() => PlayerPrefs.GetInt("SelectedGun");

    public static void setSelectedGun(int gunIndex) => PlayerPrefs.SetInt("SelectedGun", gunIndex);

    public static int getTotalCash() => PlayerPrefs.GetInt("TotalCash");

    /// <summary>
    /// Adds to the current total rather than replacing it, so a negative amount deducts.
    /// </summary>
    public static void setTotalCash(int amount) => PlayerPrefs.SetInt("TotalCash", getTotalCash() + amount);

    public static int getGunStatus(int gunID) => PlayerPrefs.GetInt("GunStatus" + gunID);

    public static void setGunStatus(int gunID, int status) => PlayerPrefs.SetInt("GunStatus" + gunID, status);
}
