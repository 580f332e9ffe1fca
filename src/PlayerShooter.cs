/*
 * Handles weapon input for one player. Start builds a pool of impact objects for the owned or
 * offline player, and HitImpact reuses them in a ring. UpdatePlayerShooter runs from outside each
 * frame: it reads the Fire and Reload buttons, switches touch pads and look sensitivity, sets the
 * Shoot_b and Reload_b animator flags, and fires the bazooka. Fire, MelleAttack and FireShotGun
 * forward to WeaponFunction, passing whether this copy is local.
 */
using System.Collections;
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

///////Модернизированый скрипт стрельбы
public class PlayerShooter : Photon.MonoBehaviour
{
    public WeaponFunction WeaponPlayerFunction;
    public PlayerSetup s_PlayerSetup;

    private Transform m_camera;

	public GameObject m_impactPrefab;
	/// <summary>
	/// Ring of m_maxImpacts pooled objects; m_currentImpact is the next slot to reuse.
	/// </summary>
	private GameObject[] m_impacts;
	private int m_currentImpact = 0;
	private int m_maxImpacts = 50;

	public bool b_friendlyFire = true;

	public TouchPad m_MaintouchPad;
	public TouchPad m_FireTouchPad;

    private PlayerAdminConsole s_PlayerAdminConsole;

    float timerRPG;

    public Animator anim;

    private void Start()
    {
        s_PlayerAdminConsole = GetComponent<PlayerAdminConsole>();
        // Read before the ownership check, so remote copies also hold the camera; only the pool is
        // skipped for them.
        m_camera = s_PlayerSetup.s_RigidibodyFPSController.cam.transform;

        if (PhotonNetwork.room != null && PhotonNetwork.offlineMode == false)
        {
            if (s_PlayerSetup.photonView.isMine == false)
            {
                return;
            }
        }
		
        m_impacts = new GameObject[m_maxImpacts];

		for (int i = 0; i < m_maxImpacts; i++)
		{
            m_impacts[i] = (GameObject)Instantiate(m_impactPrefab);
            m_impacts[i].transform.SetParent(gameObject.transform);
		}
    }

	public void HitImpact(RaycastHit hit)
	{
		float ii = (float)m_currentImpact;

		// The offset grows with slot index so stacked impacts sit at different depths: slot 0 lies
		// on the surface, slot 49 sits 0.0049 units out along the normal.
		m_impacts[m_currentImpact].transform.position = hit.point + hit.normal * 0.01f * (ii / 100.0f);
		m_impacts[m_currentImpact].transform.rotation = Quaternion.LookRotation(-hit.normal);

		// Unparented so the impact stays where it hit instead of following the player.
		m_impacts[m_currentImpact].transform.SetParent(null);

		if (!m_impacts[m_currentImpact].activeSelf)
		{
			m_impacts[m_currentImpact].SetActive(true);
		}
		
		// Wraps to slot 0 after slot 49, reusing the oldest impact.
		if (++m_currentImpact >= m_maxImpacts)
		{
			m_currentImpact = 0;
		}
		
    }

    public void UpdatePlayerShooter()
    {
        // timerRPG counts the time since the last bazooka shot or reset.
        timerRPG += Time.deltaTime;

        // An open tools menu clears the shoot animation and skips all input, reload included.
        if (s_PlayerSetup.s_PlayerOthers.c_CanvasPlayer.ToolsMenuCanvas.activeSelf)
        {
            anim.SetBool("Shoot_b", false);
            return;
        }

        //Проверяем нажал ли игрок ОГОНЬ !!!!!!!!!!!!!
        if (CrossPlatformInputManager.GetButton("Fire"))
        {
            //Делаем проверку дружеского ОГНЯ!!!!!!!!!!!!!
	        if (!b_friendlyFire || Manager.Instance.GameMode == (int)Manager.GameModeS.coop) return;

            // Reached only with friendly fire on outside coop; otherwise the return above ends the
            // whole update. While firing, look input moves from the main pad to the fire pad.
            m_MaintouchPad.enabled = false;
            WeaponPlayerFunction.IsShooting(true); //Возвращаем информацию о том что оружие готов к стрельбе


            if (!s_PlayerSetup.b_WeaponZoom)
            {
                // Unzoomed firing fixes look sensitivity at 0.5; releasing Fire restores
                // currentSensivity.
                s_PlayerSetup.s_RigidibodyFPSController.mouseLook.XSensitivity = 0.5f;
                s_PlayerSetup.s_RigidibodyFPSController.mouseLook.YSensitivity = 0.5f;
            }

			m_FireTouchPad.enabled = true;

            //Проверка оруижя ну так никогда не делал! 
            if (WeaponPlayerFunction.WeaponStatus == WeaponFunction.WeaponState.Bazooka)
            {
                // If CurrentBullter returns true, no rocket fires, and Shoot_b is cleared once
                // timerRPG passes 0.25 s. If it returns false, Fire runs on every frame Fire is
                // held, resetting the timer.
                if (WeaponPlayerFunction.CurrentBullter())
                {
                    if (timerRPG > 0.25f)
                    {
                        timerRPG = 0;
                        anim.SetBool("Shoot_b", false);
                    }
                }
                else
                {
                    Fire(); //стрельба

                    timerRPG = 0;
                    anim.SetBool("Shoot_b", true); //добавляем анимацию
                }
            }
            else
            {
                // Other weapon states only raise Shoot_b here; this method calls no fire method
                // for them.
                anim.SetBool("Shoot_b", true); //Если не оружие бухта то добаляем анимацию
            }
        }

        if (CrossPlatformInputManager.GetButtonUp("Fire"))
        {
			m_FireTouchPad.enabled = false;

            if (!s_PlayerSetup.b_WeaponZoom)
            {
                s_PlayerSetup.s_RigidibodyFPSController.mouseLook.XSensitivity = s_PlayerSetup.currentSensivity;
                s_PlayerSetup.s_RigidibodyFPSController.mouseLook.YSensitivity = s_PlayerSetup.currentSensivity;
            }

			m_MaintouchPad.enabled = true;

            // For melee, StopShoot clears Shoot_b 0.1 s after release; other weapons clear it
            // immediately.
            if (s_PlayerSetup.s_WeaponState == PlayerSetup.WeaponState.Melle)
            {
                if (anim.GetBool("Shoot_b"))
                {
                    StopCoroutine("StopShoot");
                    StartCoroutine("StopShoot");
                }
            }
            else
            {
                anim.SetBool("Shoot_b", false);
            }

            WeaponPlayerFunction.IsShooting(false);
        }

        // Reload is read only for ranged weapon states; CheackBolets decides whether the reload
        // animation starts.
        switch ((int)WeaponPlayerFunction.WeaponStatus)
        {
            case (int)WeaponFunction.WeaponState.Automate:
            case (int)WeaponFunction.WeaponState.Pistol:
            case (int)WeaponFunction.WeaponState.Sniper:
            case (int)WeaponFunction.WeaponState.Bazooka:
                if (CrossPlatformInputManager.GetButtonDown("Reload"))
                {
                    bool chackBullets = WeaponPlayerFunction.CheackBolets();

                    if (chackBullets)
                    {
                        anim.SetBool("Shoot_b", false);
                        anim.SetBool("Reload_b", true);
                    }
                }
                break;
        }
    }

    IEnumerator StopShoot()
    {
        yield return new WaitForSeconds(0.1f);
        anim.SetBool("Shoot_b", false);
    }

    public void Fire()
    {
        // Local or single-mode copies pass true, remote copies false. MelleAttack and FireShotGun
        // follow the same rule.
        if (s_PlayerSetup.photonView.isMine || Manager.Instance.single)
        {
            WeaponPlayerFunction.Fire(true);
        }
        else
        {
            WeaponPlayerFunction.Fire(false);
        }
    }

    public void MelleAttack()
    {
        if (s_PlayerSetup.photonView.isMine || Manager.Instance.single)
        {
            WeaponPlayerFunction.MelleAttack(true);
        }
        else
        {
            WeaponPlayerFunction.MelleAttack(false);
        }

    }

    public void FireShotGun()
    {
        if (s_PlayerSetup.photonView.isMine || Manager.Instance.single)
        {
            WeaponPlayerFunction.FireShotGun(true);
        }
        else
        {
            WeaponPlayerFunction.FireShotGun(false);
        }
    }

    public void ReloadWhenChangeWeapon()
    {
        // Skipped when unarmed or when no animator is assigned.
        if (anim == null || WeaponPlayerFunction.WeaponStatus == WeaponFunction.WeaponState.unarmed) return;
        WeaponPlayerFunction.ReloadWhenChangeWeapon();
    }

    public void ReloadingWeapon()
    {
        WeaponPlayerFunction.ReloadingWeapon();
    }
}
