using UnityEngine;

public class SkyboxCamera : MonoBehaviour 
{
	// Use this for initialization
	private Camera thisCamera;
	/// <summary>
	/// Runs the camera lookup once at start; FixedUpdate needs this object to carry a Camera.
	/// </summary>
	private void Start () {
	    thisCamera = GetComponent<Camera>();
    }

	/// <summary>
	/// On each physics step, copies the main camera's facing and field of view, leaving this
	/// camera's position unchanged. When there is no main camera, nothing is updated.
	/// </summary>
	private void FixedUpdate ()
	{
	    var mainCamera = Camera.main;
	    if (mainCamera != null)
	    {
	        transform.forward = mainCamera.transform.forward;
	        thisCamera.fieldOfView = mainCamera.fieldOfView;
	    }
	}

    private void FindCamera()
    {
    }
}
