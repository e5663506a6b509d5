/*
 * Runs one of two console scenarios on the engine stub. With "shop" as the first argument, it
 * builds a weapon shop with the given cash and reads commands line by line. Each command calls the
 * WeaponSelection method it names, plays half a second of frames, then prints cash, selected gun,
 * visible parts and canvas state. Otherwise it places a tagged target at a given distance and
 * fires a bullet rig at it, printing its state every half second of game time until bullet and
 * camera are both gone or 30000 frames pass. Roots are built inactive and activated only after
 * their fields are set, so their scripts wake with everything assigned.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;

public static class Program
{
    public static void Main(string[] args)
    {
        if (args[0] == "shop")
        {
            WeaponSelection shop = BuildShop(int.Parse(args[1]));
            // The first pass uses an empty line, which names no method, so the opening state
            // prints before any input; the loop ends when ReadLine returns null.
            for (string line = ""; line != null; line = Console.ReadLine())
            {
                string[] words = line.Split(' ');
                // An optional second word is parsed as an int and passed as the only parameter; a
                // name matching no public method is skipped.
                typeof(WeaponSelection).GetMethod(words[0])?.Invoke(shop, words.Length > 1 ? [int.Parse(words[1])] : null);
                // 30 frames of 1/60 s give half a second at timeScale 1, so timers, Start and
                // Update run before printing.
                for (int frame = 0; frame < 30; frame++)
                {
                    Engine.Frame(1f / 60);
                }
                WeaponStatus gun = shop.selectedWeapon;
                Console.WriteLine($"cash {shop.totalCash.text}, gun {gun.gunID} {Shown(gun.buyBtn, gun.pricePanel, gun.playBtn, shop.gunBuyPopUp, shop.notEnoughCash)}, canvas {shop.mainCanvas.interactable}");
            }
            return;
        }
        GameObject target = Made("Target");
        target.tag = args[1];
        target.transform.localPosition = Vector3.forward * float.Parse(args[2]);
        target.AddComponent<BoxCollider>();
        // Inactive so the controller added below is not woken until SetActive(true), after Cam,
        // ChildBullet, Explosion and Extras are assigned.
        GameObject root = Made("Bullet", false);
        root.AddComponent<BoxCollider>();
        Bullet_Preset_Controller bullet = root.AddComponent<Bullet_Preset_Controller>();
        bullet.Cam = Made("Cam", true, root);
        bullet.Cam.AddComponent<MotionBlur>().enabled = false;
        bullet.ChildBullet = Made("ChildBullet", true, root);
        bullet.ChildBullet.AddComponent<MeshRenderer>();
        bullet.Explosion = Made("Explosion", false, root);
        bullet.Extras = [Made("Trail", true, root)];
        root.SetActive(true);
        float next = 0;
        for (int frame = 0; frame < 30000 && (bullet.gameObject || bullet.Cam); frame++)
        {
            Engine.Frame(1f / 60);
            if (Time.time >= next)
            {
                // Advancing by fixed steps keeps print times on a 0.5 grid: frames of 1/60 s print
                // at 0.02 s, then at the first frame at or past 0.5 s, shown as 0.51 s.
                next += 0.5f;
                Console.WriteLine($"{Time.time:F2}s timeScale {Time.timeScale} z {bullet.transform.position.Z:F2} attached {bullet.Cam.transform.parent != null} blur {bullet.Cam.GetComponent<MotionBlur>().enabled} {Shown(bullet.Cam, bullet.Explosion)}");
            }
        }
        Console.WriteLine($"{Time.time:F2}s timeScale {Time.timeScale} bullet {(bool)bullet.gameObject} camera {(bool)bullet.Cam}");
    }

    static GameObject Made(string name, bool active = true, GameObject parent = null)
    {
        GameObject made = new GameObject(name);
        made.SetActive(active);
        made.transform.parent = parent?.transform;
        return made;
    }

    /// <summary>
    /// Only each object's own activeSelf is checked, so a child of an inactive parent still counts
    /// as shown.
    /// </summary>
    static string Shown(params GameObject[] objects) => "shows " + string.Join(" ", objects.Where(o => o.activeSelf).Select(o => o.name));

    public static WeaponSelection BuildShop(int cash)
    {
        // setTotalCash adds to the stored total, so cash saved by an earlier run without cleared
        // PlayerPrefs carries over.
        PrefsManager.setTotalCash(cash);
        PlayerPrefs.SetString("Sounds", "True");
        GameObject root = Made("Shop", false);
        WeaponSelection shop = root.AddComponent<WeaponSelection>();
        root.AddComponent<AudioSource>();
        shop.clicksound = new AudioClip { name = "click" };
        shop.mainCanvas = root.AddComponent<CanvasGroup>();
        shop.totalCash = root.AddComponent<Text>();
        shop.gunBuyPopUp = Made("BuyPopUp", false);
        shop.notEnoughCash = Made("NotEnoughCash", false);
        shop.allGuns = [Made("Model"), Made("Model"), Made("Model")];
        shop.guns = [Made("Gun", false), Made("Gun", false), Made("Gun", false)];
        for (int i = 0; i < 3; i++)
        {
            WeaponStatus gun = shop.guns[i].AddComponent<WeaponStatus>();
            gun.gunID = i;
            // Prices come out as 250, 500 and 750 for guns 0, 1 and 2.
            gun.gunPrice = 250 * (i + 1);
            gun.buyBtn = Made("Buy");
            gun.pricePanel = Made("Price");
            gun.playBtn = Made("Play");
        }
        root.SetActive(true);
        return shop;
    }
}
