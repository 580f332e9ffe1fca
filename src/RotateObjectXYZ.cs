using UnityEngine;

public class RotateObjectXYZ : MonoBehaviour {

	/// <summary>
	/// Inspector values are stored by position, so reordering these members changes the axis of
	/// existing objects.
	/// </summary>
	public enum Axis{ x, z, y };
	public Axis axis;
	public float Speed = 10.0f;//скорость вращения
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		// Speed is degrees per frame here, not scaled by deltaTime, so the spin rate follows the
		// frame rate.
		if (axis == Axis.x) {
			Quaternion q = Quaternion.AngleAxis (Speed, Vector3.right);
			transform.localRotation *= q;
		}

		if (axis == Axis.y) {
			
			Quaternion q = Quaternion.AngleAxis (Speed, Vector3.up);
			transform.localRotation *= q;
		}

		if (axis == Axis.z) {

			Quaternion q = Quaternion.AngleAxis (Speed, Vector3.forward);
			transform.localRotation *= q;
		}

	}
}
