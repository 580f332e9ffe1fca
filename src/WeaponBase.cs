/*
 * Base for weapons: on the frame Fire goes down, Update calls the subclass's PrimaryFire once; a
 * layerMask of -1 covers all layers.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

public abstract class WeaponBase : MonoBehaviour
{
    public LayerMask layerMask = -1;

    protected abstract void PrimaryFire();

    protected virtual void Update()
    {
        if (CrossPlatformInputManager.GetButtonDown("Fire"))
        {
            PrimaryFire();
        }
    }
}
