/*
 * Health behaviour for vehicles. On death, an explosion is scheduled for one second later, and the
 * owner, or a single-player game, waits five seconds and removes the vehicle. Objects named Bus or
 * FireBus are instead restored to full health at their BusRP start pose. The explosion finds
 * rigidbodies in a sphere, pushes each one once, and damages tagged players and vehicles less with
 * distance. It then spawns a crash effect that is destroyed after four seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TransportHealth : Health {
    public GameObject CrashEffect;

    public float explosionRadius;
    public LayerMask ExploerMask;
    private float explosionForce = 100000.0f;
    public float maxDamage;

    public override void OnDeath()
    {
        Invoke("Explodable", 1f);
        isDead = true;
        if (photonView.isMine||Manager.Instance.single)
        {
            // Stopping by name first keeps a repeated death from running two removal timers at
            // once.
            StopCoroutine("DestroyTankWhenDead");
            StartCoroutine("DestroyTankWhenDead");
        }
    }

    IEnumerator DestroyTankWhenDead()
    {
        yield return new WaitForSeconds(5.0f);
        // The name check means only exact names are respawned; BusRP must be on those objects.
        if (gameObject.name != "Bus"&& gameObject.name != "FireBus")
        {
            if (PhotonNetwork.room != null && !PhotonNetwork.offlineMode)
            {
                PhotonNetwork.Destroy(gameObject);
            }
            else
            {
                Destroy(gameObject);
            }
        }
        else{
            currentHP = MaxHP;
            isDead = false;
            BusRP busRP = GetComponent<BusRP>();
            transform.position = busRP.startPos;
            transform.rotation = busRP.startRot;
        }
    }

    private void Explodable()
    {
        Collider[] colliders = Physics.OverlapSphere(transform.position, explosionRadius, ExploerMask);
        List<Rigidbody> exploded = new List<Rigidbody>();
        for (int i = 0; i < colliders.Length; i++)
        {
            // Prefers the rigidbody on the collider's root object and falls back to one on the
            // collider's own object. The exploded list makes a body hit by several colliders count
            // only once.
            Rigidbody targetRigibody = GetPerent(colliders[i].transform).GetComponent<Rigidbody>();
            if (!targetRigibody)
                targetRigibody = colliders[i].GetComponent<Rigidbody>();
            if (!targetRigibody || exploded.Contains(targetRigibody))
                continue;
            exploded.Add(targetRigibody);
            Debug.Log("Target rig" + targetRigibody.transform.name);
            // Rigidbodies tagged Player, Car or Helicopter must also carry a Health component.
            if (targetRigibody.tag == "Player" || targetRigibody.tag == "Car" || targetRigibody.tag == "Helicopter")
            {
                Health targetHealth = targetRigibody.GetComponent<Health>();
                // Truncated to a whole number, so a raw value of 33.7 becomes 33.
                float damage =(int)CalculateDamage(targetRigibody.position);
                Debug.Log("DAMAge" + damage);
                // Force is applied before the self check, so the exploding vehicle is pushed too
                // but never damaged.
                targetRigibody.AddExplosionForce(explosionForce, transform.position, explosionRadius);
                if (targetRigibody.gameObject == gameObject)
                    continue;
                if (Manager.Instance.single == false)
                {
                    // Online, damage is sent to all clients only by the client that owns the
                    // target.
                    if (targetHealth.photonView.isMine && targetHealth.currentHP > 0)
                    {
                        targetHealth.photonView.RPC("TakeDamage", PhotonTargets.All, damage, targetHealth.transform.position);
                    }
                }
                else
                {
                    if (targetHealth.currentHP > 0)
                    {
                        Debug.Log("PLAYER");
                        targetHealth.TakeDamage(damage, targetHealth.transform.position);
                    }
                }
            }
            else if (targetRigibody.tag == "Item")
            {
                Debug.Log("Target rig" + targetRigibody.transform.name);
                targetRigibody.AddExplosionForce(explosionForce, transform.position, explosionRadius);
            }
        }
        var explodable =
               Instantiate (CrashEffect,transform.position,transform.rotation)  as GameObject;
        Destroy(explodable, 4);

    }

    /// <summary>
    /// Recurses up to the top-level transform; a transform with no parent returns itself.
    /// </summary>
    private Transform GetPerent(Transform tr)
    {
        if (tr.parent == null)
        {
            return tr;
        }
        else
        {
            return GetPerent(tr.parent);
        }
    }


    /// <summary>
    /// Linear falloff measured to the target rigidbody's position. With radius 10 and distance 4,
    /// the factor is 0.6, so maxDamage 55 gives 33. Distances beyond the radius are clamped to 0.
    /// </summary>
    float CalculateDamage(Vector3 targetPosition)
    {
        Vector3 explostionToTarget = targetPosition - transform.position;
        float explostionDist = explostionToTarget.magnitude;
        float relativeDistance = (explosionRadius - explostionDist) / explosionRadius; //(0.45/0.8)=0.562
        float damage = relativeDistance * maxDamage;
        damage = Mathf.Max(0f, damage);
        return damage;
    }
}
