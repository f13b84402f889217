/*
 * Sizes six stat bars for the gun chosen in NewWeaponSelectionScript. Each gun's clip, bullet,
 * grip and scope values are read from PlayerPrefs every frame, so values saved elsewhere show at
 * once. A NewWeaponSelectionScript must exist in the scene for the gun lookup to succeed.
 */
using UnityEngine;

public class WeaponInfoVisualScript : MonoBehaviour {
    public GameObject damage, distance, handling, zoom, bullets, reload;
    float clipinfo1, bulletinfo1, gripinfo1, scopeinfo1;
    float clipinfo2, bulletinfo2, gripinfo2, scopeinfo2;
    float clipinfo3, bulletinfo3, gripinfo3, scopeinfo3;

    void Start()
    {

    }
    void Update()
    {

        // The order matters: all twelve keys are re-read before the bars are sized, so SetVisual
        // never uses stale values.
        initiliaze();
        SetVisual();

    }
    void initiliaze()
    {
        // Defaults apply when a key was never saved: 0.1 for gun 1, 0.4 for gun 2 and 0.7 for gun
        // 3, so the bars grow from gun to gun.
        clipinfo1 = PlayerPrefs.GetFloat("clipinfo1", 0.1f);
        bulletinfo1 = PlayerPrefs.GetFloat("bulletinfo1", 0.1f);
        gripinfo1 = PlayerPrefs.GetFloat("gripinfo1", 0.1f);
        scopeinfo1 = PlayerPrefs.GetFloat("scopeinfo1", 0.1f);
        clipinfo2 = PlayerPrefs.GetFloat("clipinfo2", 0.4f);
        bulletinfo2 = PlayerPrefs.GetFloat("bulletinfo2", 0.4f);
        gripinfo2 = PlayerPrefs.GetFloat("gripinfo2", 0.4f);
        scopeinfo2 = PlayerPrefs.GetFloat("scopeinfo2", 0.4f);
        clipinfo3 = PlayerPrefs.GetFloat("clipinfo3", 0.7f);
        bulletinfo3 = PlayerPrefs.GetFloat("bulletinfo3", 0.7f);
        gripinfo3 = PlayerPrefs.GetFloat("gripinfo3", 0.7f);
        scopeinfo3 = PlayerPrefs.GetFloat("scopeinfo3", 0.7f);
    }
    
    /// <summary>
    /// Only the x scale changes, so each bar stretches sideways from its pivot. The damage bar
    /// reuses the bullet value and the distance bar reuses the scope value.
    /// </summary>
    void SetVisual()
    {
        // currentGun counts from 1, matching the suffix of the PlayerPrefs keys. Any other number
        // leaves the bars as they were.
        int gun = NewWeaponSelectionScript.FindObjectOfType<NewWeaponSelectionScript>().currentGun;
        if (gun == 1)
        {
            bullets.transform.localScale = new Vector3(bulletinfo1, 1f, 1f);
            reload.transform.localScale = new Vector3(clipinfo1, 1f, 1f);
            zoom.transform.localScale = new Vector3(scopeinfo1, 1f, 1f);
            handling.transform.localScale = new Vector3(gripinfo1, 1f, 1f);
            damage.transform.localScale = new Vector3(bulletinfo1, 1f, 1f);
            distance.transform.localScale = new Vector3(scopeinfo1, 1f, 1f);
        }
        else if (gun == 2)
        {
            bullets.transform.localScale = new Vector3(bulletinfo2, 1f, 1f);
            reload.transform.localScale = new Vector3(clipinfo2, 1f, 1f);
            zoom.transform.localScale = new Vector3(scopeinfo2, 1f, 1f);
            handling.transform.localScale = new Vector3(gripinfo2, 1f, 1f);
            damage.transform.localScale = new Vector3(bulletinfo2, 1f, 1f);
            distance.transform.localScale = new Vector3(scopeinfo2, 1f, 1f);
        }
        else if (gun == 3)
        {
            bullets.transform.localScale = new Vector3(bulletinfo3, 1f, 1f);
            reload.transform.localScale = new Vector3(clipinfo3, 1f, 1f);
            zoom.transform.localScale = new Vector3(scopeinfo3, 1f, 1f);
            handling.transform.localScale = new Vector3(gripinfo3, 1f, 1f);
            damage.transform.localScale = new Vector3(bulletinfo3, 1f, 1f);
            distance.transform.localScale = new Vector3(scopeinfo3, 1f, 1f);
        }
    }
}
