/*
 * Player Health that ignores all damage while immortal. On death it plays a death animation on
 * every copy, but only the owner's body, or the body in single play, switches to the death camera
 * and loses control.
 */
using UnityEngine;

public class PlayerHealth : Health
{
    public bool immortality;
    public Camera CameraDead;
    private PlayerSetup s_PlayerSetup;

    private void Awake()
    {
        s_PlayerSetup = GetComponent<PlayerSetup>();
        // Starts at full health, whatever currentHP was set to.
        currentHP = MaxHP;
    }

    [PunRPC]
    public override void TakeDamage(float damage, Vector3 hitPoint)
    {
        if (immortality)
        {
            return;
        }
        base.TakeDamage(damage, hitPoint);
    }

    public override void OnDeath()
    {
        s_PlayerSetup.anim.SetBool("Death_b", true);
        // Integer Random.Range excludes 3, so the death type is 1 or 2.
        s_PlayerSetup.anim.SetInteger("DeathType_int", Random.Range(1, 3));

        if (photonView.isMine || Manager.Instance.single)
        {
            s_PlayerSetup.DeadOut();
            s_PlayerSetup.Dead();
            s_PlayerSetup.m_Rigidbody.isKinematic = true;
            s_PlayerSetup.s_RigidibodyFPSController.enabled = false;
            s_PlayerSetup.m_Camera.enabled = false;
            CameraDead.enabled = true;
        }
    }
}
