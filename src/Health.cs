/*
 * Networked hit points. TakeDamage can be called as an RPC; it lowers currentHP, marks death once
 * HP reaches zero and calls the overridable OnDeath. It then refreshes the HUD slider, but only
 * when this object is the local player's.
 */
using UnityEngine;

public class Health : Photon.MonoBehaviour
{
    public float MaxHP = 100f;
    public float currentHP = 100f;
    public bool isDead;

    [PunRPC]
    public virtual void TakeDamage(float damage, Vector3 hitPoint)
    {
        // Damage after death is ignored, so OnDeath runs only once.
        if (isDead)
        {
            return;
        }
        currentHP -= damage;
        // Example: 30 HP taking 50 damage drops to -20, is clamped to 0 and dies.
        if (currentHP <= 0)
        {
            currentHP = 0;
            isDead = true;
            OnDeath();
        }
        SetSlid();
    }

    public virtual void OnDeath()
    {
    }

    // Shows this object's HP on the local player's HUD.
    public void SetSlider()
    {
        if (Manager.Instance == null || Manager.Instance.PlayerSetup == null)
        {
            return;
        }
        PlayerSetup playerSetup = Manager.Instance.PlayerSetup;
        playerSetup.HpPlayerSlider.maxValue = MaxHP;
        playerSetup.HpPlayerSlider.value = currentHP;
        // The label shows HP truncated to a whole number, so 37.8 reads 37.
        playerSetup.TextHpPlayer.text = string.Empty + (int)currentHP;
    }

    public virtual void SetSlid()
    {
        if (Manager.Instance != null && Manager.Instance.PlayerSetup != null && Manager.Instance.PlayerSetup.gameObject == gameObject)
        {
            SetSlider();
        }
    }
}
