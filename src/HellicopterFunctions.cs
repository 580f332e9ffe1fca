/*
 * Ties a helicopter controller on the same object to seating: Awake caches it and starts its audio
 * visualisation, only the driver enables or disables it, and Explode destroys the whole object.
 */
using UnityEngine;
using BelvaLia.Controllers;

public class HellicopterFunctions : Transport, IExplodable {
	[HideInInspector]
	public HelicopterPlayerController s_HelliController;
	public GameObject allSources;
	public Vector3 CameraTransformPivot = new Vector3(0f, 12f, -30f);

	protected override void Awake() {
		base.Awake();
		s_HelliController = GetComponent<HelicopterPlayerController>();
		s_HelliController.VisualiseAudioEffect();
	}

	public override void SitDownOrQuitInCar(bool active, bool driver, GameObject owner) {
		base.SitDownOrQuitInCar(active, driver, owner);
		// Passengers leave the controller untouched; only the driver's entry enables it, and the
		// driver's exit disables it and then calls its exit handling.
		if (driver) {
			s_HelliController.enabled = active;
		}
		if (active) {

		} else if (driver) {
			// Runs when the driver leaves.
			s_HelliController.ExitHelicopter();
		}
		
	}
	public void FixedUpdate() {
	}
	public void Explode() {
		Destroy(gameObject);
	}
}
