/*
 * Adapts a Unity standard-assets aeroplane to the Transport seating logic. Awake caches the
 * controller, input and audio components found on the same object. When the driver sits down or
 * leaves, flight control and the InHeli input flag switch together, and an explosion removes the
 * whole object.
 */
using UnityEngine;
using UnityStandardAssets.Vehicles.Aeroplane;

public class AirFunctions : Transport, IExplodable {

    [HideInInspector]
    public AeroplaneController AeroplaneController;
    [HideInInspector]
    public AeroplaneUserControl2Axis AeroplaneUserControl2Axis;
    public GameObject allSources;
    [HideInInspector]
    public AeroplaneAudio AeroplaneAudio;
    public Vector3 CameraTransformPivot = new Vector3(0, 12, -30);

    protected override void Awake()
    {
        base.Awake();
        AeroplaneController =  GetComponent<AeroplaneController>();
        AeroplaneUserControl2Axis = GetComponent<AeroplaneUserControl2Axis>();
        AeroplaneAudio =  GetComponent<AeroplaneAudio>();
    }

    public override void SitDownOrQuitInCar(bool active, bool driver, GameObject owner)
    {
        base.SitDownOrQuitInCar(active, driver, owner);

        // Only the driver's seat toggles flight control; passengers leave it unchanged.
        if (driver)
        {
            AeroplaneController.enabled = active;
            AeroplaneUserControl2Axis.InHeli = active;
        }
    }

    public void FixedUpdate()
    {

    }



    public void Explode()
    {
        // Destroying the root object also removes its child objects along with it.
        Destroy(gameObject);
    }
}
