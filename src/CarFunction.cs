/*
 * Car seat handler: a driver entering or leaving turns the cached car controller on or off, and an
 * explosion destroys the whole object.
 */
using UnityEngine;

public class CarFunction : Transport, IExplodable
{
    [HideInInspector]
    public RCC_CarControllerV3 CarController;
    public Vector3 CameraTransformPivot = new Vector3 (0, 0, 0);
    [HideInInspector]
    public GameObject allSources;

    protected override void Awake(){
        base.Awake ();
        CarController = GetComponent<RCC_CarControllerV3>();
    }

    public override void SitDownOrQuitInCar (bool active, bool driver, GameObject owner){
        base.SitDownOrQuitInCar (active, driver, owner);
        if (driver) {
            CarController.enabled = active;
        }
        // Runs for passengers too; the audio holder is only overwritten when the controller has
        // one.
        if (CarController.AllAudioSources != null) {
            allSources = CarController.AllAudioSources;
        }
       
    }

    public void Explode(){
        Destroy (gameObject);
    }
}
