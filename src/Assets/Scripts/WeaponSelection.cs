/*
 * Runs the gun shop screen. It shows one gun at a time from two parallel arrays, keeps the cash
 * label current and handles buying. Buy acts on selectedWeapon, which each gun's WeaponStatus sets
 * to itself shortly after it becomes active. While a popup is open the main canvas is
 * non-interactive, and each popup button turns it back on.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class WeaponSelection : MonoBehaviour
{
    public GameObject[] allGuns;
    public GameObject[] guns;
    public Text totalCash;
    [HideInInspector]
    public WeaponStatus selectedWeapon;
    public CanvasGroup mainCanvas;
    public GameObject gunBuyPopUp;
    public GameObject notEnoughCash;
    public static WeaponSelection instance;
    public AudioClip clicksound;

    public void sounds()
    {
		// The click plays only when the saved "Sounds" preference is exactly the string True.
		if (PlayerPrefs.GetString("Sounds").Equals("True")) 
		{
			GetComponent<AudioSource> ().PlayOneShot(clicksound);
		}
    }

    void Awake()
    {
        instance = gameObject.GetComponent<WeaponSelection>();
        // The loop runs over guns.Length, so allGuns needs at least as many entries.
        for (int i = 0; i < guns.Length; i++)
        {
            guns[i].SetActive(false);
            allGuns[i].SetActive(false);
        }
    }

    void Start()
    {
        // Reactivating the saved gun also fires its WeaponStatus.OnEnable.
        guns[PrefsManager.getSelectedGun()].SetActive(true);
        allGuns[PrefsManager.getSelectedGun()].SetActive(true);
        selectedWeapon = guns[PrefsManager.getSelectedGun()].GetComponent<WeaponStatus>();
        selectedWeapon.updateGunStatus(PrefsManager.getSelectedGun());
    }

    void Update()
    {
        totalCash.text = PrefsManager.getTotalCash().ToString();
    }

    public void OnClickGunButton(int gunIndex)
    {
        sounds();
        for (int i = 0; i < guns.Length; i++)
        {
            guns[i].SetActive(false);
            allGuns[i].SetActive(false);
        }
        // This only shows the gun. The saved selection changes 0.2 seconds later through
        // WeaponStatus.
        guns[gunIndex].SetActive(true);
        allGuns[gunIndex].SetActive(true);
    }

    public void OnClickBuy()
    {
        sounds();
        if (PrefsManager.getTotalCash() >= selectedWeapon.gunPrice)
        {
            gunBuyPopUp.SetActive(true);
            mainCanvas.interactable = false;
        }
        else
        {
            notEnoughCash.SetActive(true);
            mainCanvas.interactable = false;
        }
    }

    public void OnClickYes()
    {
        sounds();
        // Passes the price negated. The cash check happened in OnClickBuy, not here.
        PrefsManager.setTotalCash(-selectedWeapon.gunPrice);
        PrefsManager.setGunStatus(PrefsManager.getSelectedGun(), PrefsManager.unLocked);
        selectedWeapon.updateGunStatus(PrefsManager.getSelectedGun());
        gunBuyPopUp.SetActive(false);
        mainCanvas.interactable = true;
    }

    public void OnClickNo()
    {
        sounds();
        gunBuyPopUp.SetActive(false);
        mainCanvas.interactable = true;
    }

    public void OnClickNotEnoughCashOK()
    {
        sounds();
        notEnoughCash.SetActive(false);
        mainCanvas.interactable = true;
    }
}
