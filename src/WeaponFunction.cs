/*
 * Runs one weapon. ChangeWeapon makes it the player's active weapon, and SetActiveWeapon hides it
 * again. Ammo is split between Bullets, the magazine, and AllBullets, the reserve; RefreshBolets
 * fills both and ReloadingWeapon moves bullets between them. Fire, FireShotGun and MelleAttack
 * take a mine flag: the gun paths spend ammo on every call, but only calls with mine set cast rays
 * through Shoot or launch a bazooka rocket. WeaponPosition and HandPosition are plain serializable
 * offsets.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class WeaponPosition
{
    public bool ChangePos;
    public Vector3 positonWeapon;
    public Vector3 rotateWeapon;
}

[Serializable]
public class HandPosition
{
    public Vector3 posWeapon;
    public Vector3 rotateWeapon;
}

public class WeaponFunction : MonoBehaviour
{
    public enum WeaponState
    {
        unarmed,
        Automate,
        Pistol,
        Sniper,
        Bazooka,
        Melle
    }

    public WeaponState WeaponStatus;
    public int NumberAnimation;
    public float Head_Horizontal;
    public Image WeaponImageUi;
    public WeaponPosition PositionFpc;
    public WeaponPosition Postion3ThPerson;
    public HandPosition PositionHand;
    [HideInInspector]
    public Animator anim;

    public float Damage = 20f;
    public float Distance = 100f;
    public int MagazineBullets = 30;
    public int MaxBullets = 90;
    [HideInInspector]
    public int Bullets;
    [HideInInspector]
    public int AllBullets;
    public int shotFragments = 8;
    public float spreadAngle = 10f;

    public GameObject RocketPrefab;
    public float RocketSpeed = 40f;
    public GameObject[] Skins;

    private PlayerSetup s_PlayerSetup;
    private bool b_Shooting;

    /// <summary>
    /// Must run before any firing method, since those reach the camera through the PlayerSetup
    /// stored here.
    /// </summary>
    public void ChangeWeapon(PlayerSetup playerSetup, int number)
    {
        s_PlayerSetup = playerSetup;
        playerSetup.m_CurrentWeapon = number;
        // The cast goes through int, so states map by position: Pistol, at position 2, becomes
        // PlayerSetup's state at position 2.
        playerSetup.s_WeaponState = (PlayerSetup.WeaponState)(int)WeaponStatus;
        playerSetup.s_PlayerShooter.WeaponPlayerFunction = this;
        gameObject.SetActive(true);
        if (WeaponImageUi)
        {
            WeaponImageUi.enabled = true;
        }
        if (playerSetup.anim != null)
        {
            playerSetup.anim.SetInteger("WeaponType_int", NumberAnimation);
        }
    }

    public void SetActiveWeapon()
    {
        IsShooting(false);
        gameObject.SetActive(false);
        if (WeaponImageUi)
        {
            WeaponImageUi.enabled = false;
        }
    }

    public void RefreshBolets()
    {
        // Fills the magazine and the reserve to their maximums; filling the magazine takes nothing
        // from the reserve.
        Bullets = MagazineBullets;
        AllBullets = MaxBullets;
    }

    // True when the magazine is empty.
    public bool CurrentBullter()
    {
        return Bullets <= 0;
    }

    // True when a reload can add bullets to the magazine.
    public bool CheackBolets()
    {
        return Bullets < MagazineBullets && AllBullets > 0;
    }

    public void ReloadingWeapon()
    {
        // Moves only what fits and what is left. Example: magazine 30, Bullets 12 and AllBullets
        // 10 give need 10, leaving Bullets at 22 and AllBullets at 0.
        int need = Mathf.Min(MagazineBullets - Bullets, AllBullets);
        Bullets += need;
        AllBullets -= need;
        if (anim != null)
        {
            anim.SetBool("Reload_b", false);
        }
    }

    public void ReloadWhenChangeWeapon()
    {
        anim.SetBool("Reload_b", false);
        // Reloads only when the magazine is empty and some reserve remains; a part-full magazine
        // stays as it is.
        if (CurrentBullter() && CheackBolets())
        {
            ReloadingWeapon();
        }
    }

    public void IsShooting(bool shooting)
    {
        b_Shooting = shooting;
    }

    public void Fire(bool mine)
    {
        // Ammo is spent even when mine is false, so remote copies count bullets too but stop
        // there.
        if (!TakeBullet())
        {
            return;
        }
        if (!mine)
        {
            return;
        }
        Transform cam = s_PlayerSetup.m_Camera.transform;
        if (WeaponStatus == WeaponState.Bazooka)
        {
            Vector3 position = cam.position + cam.forward * 1.5f;
            if (PhotonNetwork.room != null && !PhotonNetwork.offlineMode)
            {
                // The RPC goes to all clients, this one included, and each spawns its own rocket.
                s_PlayerSetup.photonView.RPC("FireBazooka", PhotonTargets.All, cam.forward, position);
            }
            else
            {
                FireBazooka(cam.forward, position);
            }
            return;
        }
        Shoot(cam.position, cam.forward, Distance);
    }

    public void FireShotGun(bool mine)
    {
        // One bullet pays for all shotFragments rays.
        if (!TakeBullet() || !mine)
        {
            return;
        }
        Transform cam = s_PlayerSetup.m_Camera.transform;
        for (int i = 0; i < shotFragments; i++)
        {
            // Each ray turns from the aim toward a random rotation by up to spreadAngle degrees;
            // with the defaults, that gives 8 rays within 10 degrees of the aim.
            Quaternion angle = Quaternion.RotateTowards(Quaternion.LookRotation(cam.forward), UnityEngine.Random.rotation, UnityEngine.Random.Range(0f, spreadAngle));
            Shoot(cam.position, angle * Vector3.forward, Distance);
        }
    }

    /// <summary>
    /// Melee uses no ammo and reaches as far as Distance, like a gun ray.
    /// </summary>
    public void MelleAttack(bool mine)
    {
        if (!mine)
        {
            return;
        }
        Transform cam = s_PlayerSetup.m_Camera.transform;
        Shoot(cam.position, cam.forward, Distance);
    }

    public void FireBazooka(Vector3 forward, Vector3 position)
    {
        GameObject rocket = Instantiate(RocketPrefab, position, Quaternion.LookRotation(forward)) as GameObject;
        Rigidbody body = rocket.GetComponent<Rigidbody>();
        if (body != null)
        {
            // The rocket flies at RocketSpeed, whatever the length of forward.
            body.velocity = forward.normalized * RocketSpeed;
        }
    }

    public void SetWeaponSkin(int skin)
    {
        // An out-of-range index changes nothing; otherwise exactly one skin stays active.
        if (Skins == null || skin < 0 || skin >= Skins.Length)
        {
            return;
        }
        for (int i = 0; i < Skins.Length; i++)
        {
            Skins[i].SetActive(i == skin);
        }
    }

    bool TakeBullet()
    {
        if (CurrentBullter())
        {
            if (anim != null)
            {
                // An empty magazine stops the shoot animation and refuses the shot.
                anim.SetBool("Shoot_b", false);
            }
            return false;
        }
        Bullets--;
        return true;
    }

    // One ray from the camera: the impact, then damage to the Health it meets.
    void Shoot(Vector3 origin, Vector3 direction, float distance)
    {
        RaycastHit hit;
        if (!Physics.Raycast(origin, direction, out hit, distance))
        {
            return;
        }
        // The impact effect is shown for anything hit, with or without Health.
        s_PlayerSetup.s_PlayerShooter.HitImpact(hit);
        Health health = hit.transform.GetComponentInParent<Health>();
        // Health may sit on a parent of the collider that was hit, and a player's own rays never
        // damage that player.
        if (health == null || health.gameObject == s_PlayerSetup.gameObject)
        {
            return;
        }
        if (PhotonNetwork.room != null && !PhotonNetwork.offlineMode)
        {
            // Networked damage goes to every client by RPC, so each copy applies it.
            health.photonView.RPC("TakeDamage", PhotonTargets.All, Damage, hit.point);
        }
        else
        {
            health.TakeDamage(Damage, hit.point);
        }
    }
}
