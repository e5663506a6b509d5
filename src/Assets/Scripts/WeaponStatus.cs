/*
 * Keeps one gun's shop buttons in step with its saved lock state. A moment after the gun is shown,
 * it becomes the saved and current selection.
 */
using UnityEngine;
using UnityEngine.UI;

public class WeaponStatus : MonoBehaviour
{
    public int gunID;
    public int gunPrice;
    public GameObject buyBtn;
    public GameObject playBtn;
    public GameObject pricePanel;

    void OnEnable()
    {
        // Until this delay passes, Buy still targets the previously selected gun.
        Invoke("checkForUpdate", 0.2f);
    }

    void checkForUpdate()
    {
        PrefsManager.setSelectedGun(gunID);
        updateGunStatus(gunID);
        WeaponSelection.instance.selectedWeapon = gameObject.GetComponent<WeaponStatus>();
    }

    public void updateGunStatus(int gunID)
    {
        // An unlocked gun shows Play; any other status shows Buy and the price.
        if (PrefsManager.getGunStatus(gunID) == PrefsManager.unLocked)
        {
            buyBtn.SetActive(false);
            pricePanel.SetActive(false);
            playBtn.SetActive(true);
        }
        else
        {
            buyBtn.SetActive(true);
            pricePanel.SetActive(true);
            playBtn.SetActive(false);
        }
    }
}
