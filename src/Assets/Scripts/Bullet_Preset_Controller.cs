/*
 * Moves a fired bullet with a slow-motion follow camera. Each frame it casts a ray straight ahead.
 * The first hit on a Body, Head or Legs collider records that distance and slows time sharply.
 * Later frames compare the current ray distance with the recorded one: time eases back up, then
 * slows again while the camera swings in near the target. The bullet flies until its first
 * collision, which shows the explosion, detaches the camera and starts a coroutine that restores
 * time and destroys both after four seconds.
 */
using UnityEngine;
using System.Collections;
using UnityStandardAssets.ImageEffects;

public class Bullet_Preset_Controller : MonoBehaviour
{
    public GameObject[] Extras;
    public GameObject Cam;
    public GameObject ChildBullet;
    public GameObject Explosion;

    public bool StartCam;
    public bool CamCheck = true;
    public bool StopMovement = true;
    public bool Rush;

    /// <summary>
    /// Ray distance to the target when first seen. The speed bands and the flight speed are
    /// fractions of it, and it stays 0 until a ray hits, so the bullet does not move before then.
    /// </summary>
    float Distance;
    int Hit_Effect;
    RaycastHit Hit;
    bool Cam_Move_Check;

    void Awake()
    {
    }

	
    void Start()
    {
        StartCoroutine(Bullet_Rush());
        // Random.Range with int bounds excludes the upper bound, so this is 0, 1 or 2, one for
        // each case of the camera drift switch.
        Hit_Effect = Random.Range(0, 3);
    }

    IEnumerator Bullet_Rush()
    {
        yield return new WaitForSeconds(0.1f);
        Rush = true;
    }

	// Update is called once per frame
	void Update () 
    {
        if (!StartCam && Physics.Raycast(transform.localPosition, Vector3.forward, out Hit))
        {
            Debug.DrawLine(transform.localPosition, Hit.transform.position);
            print(Hit.collider.gameObject.name);
            Distance = Hit.distance;
            if (Hit.collider.gameObject.tag == "Body" || Hit.collider.gameObject.tag == "Head" || Hit.collider.gameObject.tag == "Legs")
            {
                StartCam = true;
                Time.timeScale = 0.05f;
            }
            else
            {
                // A hit on anything else turns the bullet camera off and removes the bullet five
                // seconds later.
                Cam.SetActive(false);
                Destroy(gameObject, 5);
            }
        }
        if (StartCam)
        {
            if (Physics.Raycast(transform.position, Vector3.forward, out Hit))
            {
                // Middle band, from 25% to 95% of the starting distance. With Distance 40 that is
                // 10 to 38, and time speeds up by 0.025 per frame toward normal.
                if ((Hit.distance < (Distance * 95 / 100)) && (Hit.distance > (Distance * 25 / 100)))
                {
                    if (Time.timeScale < 1)
                    {
                        Time.timeScale += 0.025f;
                    }

                    Cam.GetComponent<MotionBlur>().enabled = true;
                }
                else if (Hit.distance < (Distance * 25 / 100))
                {
                    // In the last quarter of the path, time slows by 0.05 per frame while it is
                    // above 0.075, and the camera turns to face the target.
                    Rush = false;
                    if (StopMovement)
                    {
                        if (Time.timeScale > 0.075f)
                        {
                            Time.timeScale -= 0.05f;
                        }
                    }
                    Cam.GetComponent<MotionBlur>().enabled = false;
                    Cam.transform.LookAt(Hit.collider.gameObject.transform.position);
                    // Cam_Move_Check limits the backward pull to a single frame.
                    if (!Cam_Move_Check)
                    {
                        Cam.transform.Translate(Vector3.back * 3.5f * Time.deltaTime);
                        Cam_Move_Check = true;
                    }

                    if (StopMovement)
                    {
                        switch (Hit_Effect)
                        {
                            case 0:
                                Cam.transform.Translate(Vector3.left * 5.5f * Time.deltaTime);
                                break;
                            case 1:
                                Cam.transform.Translate(Vector3.right * 5.5f * Time.deltaTime);
                                break;
                            case 2:
                                Cam.transform.Translate(Vector3.up * 2f * Time.deltaTime);
                                break;
                            default:
                                break;
                        }
                    }                  
                }
            }
        }

        if (StopMovement)
        {
            // Speed is half the starting distance per scaled second, so the trip takes about two
            // scaled seconds.
            transform.Translate(Vector3.forward * Time.deltaTime * (Distance*50/100));
            ChildBullet.transform.Rotate(0, 0, -25);
        }
      
	}

    public IEnumerator DestroyBullet()
    {
        // WaitForSeconds counts scaled time, so under slow motion this wait lasts longer in real
        // time.
        yield return new WaitForSeconds(4);
        Time.timeScale = 1;
        Destroy(gameObject);
        Destroy(Cam);
    }

    void OnCollisionEnter(Collision collision)
    {
        // Disabling the collider stops further collision events from it.
        gameObject.GetComponent<BoxCollider>().enabled = false;
        Explosion.SetActive(true);
        ChildBullet.GetComponent<MeshRenderer>().enabled = false;
        StopMovement = false;
        // Unparenting keeps the camera in place after the bullet stops, until DestroyBullet
        // destroys both objects.
        Cam.transform.parent = null;
        StartCoroutine(DestroyBullet());
        print(collision.gameObject.tag);
        for (int i = 0; i <= Extras.Length - 1; i++)
        {
            Extras[i].SetActive(false);
        }
        if (StartCam)
        {
            Time.timeScale = 0.5f;
        }
    }
}
