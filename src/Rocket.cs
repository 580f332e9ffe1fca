using System.Collections.Generic;
using UnityEngine;

public class Rocket : MonoBehaviour 
{
	
	[HideInInspector]
	public int ownerID;
	
	public LayerMask m_MaskRocket;
	public ParticleSystem m_ExplosionParticles;
	private bool m_TriggerEnter;
	public float m_MaxDamage = 300f;
	// The amount of damage done if the shot has fully charged.
	public float m_ExplosionForce = 1000f;
	// The amount of force added to a tank at the center of the explosion.
	public float m_MaxLifeTime = 2f;
	// The time in seconds before the shell is removed.
	public float m_ExplosionRadius = 10f;
	// The maximum distance away from the explosion tanks can be and are still affected.
	
	 List<Rigidbody> currentRigidbody = new List<Rigidbody>();

    private void Start ()
	{
		// If it isn't destroyed by then, destroy the shell after it's lifetime.
		Destroy (gameObject, m_MaxLifeTime);
	}

	/// <summary>
	/// m_TriggerEnter makes the explosion run only once, even if several colliders report a stay in
	/// the same frame.
	/// </summary>
	private void OnTriggerStay (Collider other)
	{
		if(!m_TriggerEnter)
		{
		// A target with several colliders maps to one body through its root, and currentRigidbody
		// keeps each body from being hit twice.
		Collider[] col=Physics.OverlapSphere(transform.position,m_ExplosionRadius,m_MaskRocket);
		for(int i=0;i<col.Length;i++)
		{
			Rigidbody targetRigidbody=GetPerent(col[i].transform).GetComponent<Rigidbody>();
			if(!targetRigidbody)
			{
				targetRigidbody=col[i].GetComponent<Rigidbody>();
			}
		if(!targetRigidbody||currentRigidbody.Contains(targetRigidbody))
		continue;
				currentRigidbody.Add(targetRigidbody);
			// The tag overwrites the force and damage fields for this target. The values carry
			// over to later targets, so "Item" keeps whatever m_MaxDamage was last set.
			if(targetRigidbody.gameObject.tag=="Player")
			{
				m_ExplosionForce=8000f;
				m_MaxDamage=300f;
			}
			else if(targetRigidbody.gameObject.tag=="Item")
			{
				m_ExplosionForce=35000f;
			}
				else if(targetRigidbody.gameObject.tag=="Car")
			{
				m_ExplosionForce=400000f;
				m_MaxDamage=1500;
			}
			else if(targetRigidbody.gameObject.tag=="Bike")
			{
				m_ExplosionForce=1500000f;
				m_MaxDamage=800;
			}
			else if(targetRigidbody.gameObject.tag=="AirCraft")
			{
				m_ExplosionForce=400000f;
				m_MaxDamage=1500;
			}
			else 
			{
				m_ExplosionForce=150000f;
				m_MaxDamage=1000;
			}

			PlayerHealth targetHealth = targetRigidbody.GetComponent<PlayerHealth> ();
			
			if(targetRigidbody.tag=="Car"||targetRigidbody.tag=="AirCraft"||targetRigidbody.tag=="Helicopter"||targetRigidbody.tag=="Bike"||targetRigidbody.tag=="AirCraft")
			{
                Health health = targetRigidbody.transform.GetComponent<Health>();
                // Vehicle damage is truncated to a whole number before it is applied.
                float damage = (int)CalculateDamage (targetRigidbody.position);
				// In an online room, only the owner of the target's view sends the damage RPC to
				// everyone. Offline, damage is applied directly.
				if(PhotonNetwork.room!=null&&!PhotonNetwork.offlineMode)
				{
					if(health.photonView.isMine)
					{
						health.photonView.RPC("TakeDamage",PhotonTargets.All,damage,Vector3.up);
					}

				}
				else
				{
					health.TakeDamage(damage,Vector3.up);
				}
			}
			  if(!targetHealth)
				{
					targetRigidbody.AddExplosionForce (m_ExplosionForce, transform.position, m_ExplosionRadius);
				}
				else if(!targetHealth.isDead)
				{
					targetRigidbody.AddExplosionForce (m_ExplosionForce, transform.position, m_ExplosionRadius);
				}
					// Bodies without PlayerHealth only receive the push; only "Player" tagged ones
					// take PlayerHealth damage below.
					if(!targetHealth)
					continue;
					float damags = CalculateDamage (targetRigidbody.position);
				if(PhotonNetwork.room!=null&&!PhotonNetwork.offlineMode)
				{
					if(targetHealth.photonView.isMine&&targetRigidbody.gameObject.tag=="Player")
					{
						targetHealth.photonView.RPC("TakeDamage",PhotonTargets.All,damags,Vector3.up);
					}
				}
				else
				{
					if(targetRigidbody.gameObject.tag=="Player")
					{
					targetHealth.TakeDamage(damags,Vector3.up);
					}
				}
			
		}
			// The particles are unparented so they survive the rocket's destruction and are
			// removed 5 seconds later.
			m_ExplosionParticles.gameObject.SetActive(true);
			m_ExplosionParticles.transform.SetParent(null);
			m_ExplosionParticles.Play();
			Destroy(m_ExplosionParticles.gameObject, 5f);
			Destroy(gameObject);
			// Destroy takes effect at the end of the frame, so this flag is still set.
			m_TriggerEnter=true;
		}
	}
	/// <summary>
	/// Walks up to the top of the hierarchy and returns the root transform.
	/// </summary>
	private Transform GetPerent (Transform tr)
	{
		if(tr.parent==null)
			return tr;
		else
			return GetPerent (tr.parent);
	}
		/// <summary>
		/// Linear falloff from the centre, e.g. radius 10, distance 4, max 1500: (10-4)/10*1500 =
		/// 900. A distance of 10 or more gives 0.
		/// </summary>
		private float CalculateDamage (Vector3 targetPosition)
	{
		// Create a vector from the shell to the target.
		Vector3 explosionToTarget = targetPosition - transform.position;
		
		// Calculate the distance from the shell to the target.
		float explosionDistance = explosionToTarget.magnitude;
		
		// Calculate the proportion of the maximum distance (the explosionRadius) the target is away.
		float relativeDistance = (m_ExplosionRadius - explosionDistance) / m_ExplosionRadius;
		
		// Calculate damage as this proportion of the maximum possible damage
		float damage = relativeDistance * m_MaxDamage;
		
		// Make sure that the minimum damage is always 0.
		damage = Mathf.Max (0f, damage);
		return damage;
	}
}
