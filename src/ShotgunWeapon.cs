/*
 * Shotgun fire that casts shotFragments rays from this transform, each tilted a random amount off
 * forward.
 */
using UnityEngine;

public class ShotgunWeapon : WeaponBase {
    public int shotFragments = 8;
    public float spreadAngle = 10;
    
    protected override void PrimaryFire() {
        //Вылетает несколько осколков, просчитывается их попадание в цель
        for(int i = 0; i < shotFragments; i++) { 
            RaycastHit hit;
            Quaternion raycastAngle = Quaternion.LookRotation(transform.forward);
            Quaternion randomAngle = Random.rotation;
            // RotateTowards turns toward a random rotation by at most the drawn angle, so with
            // spreadAngle 10 each ray leaves forward by 0 to 10 degrees.
            raycastAngle = Quaternion.RotateTowards(raycastAngle, randomAngle, Random.Range(0.0f, spreadAngle));
            if (Physics.Raycast(transform.position, raycastAngle*Vector3.forward, out hit, Mathf.Infinity, (int) layerMask)) {
            }
        }
    }
}
