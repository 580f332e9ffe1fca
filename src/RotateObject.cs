/*
 * Spins the object about local Z at Speed degrees per second, zeroing local X and Y tilt.
 */
using UnityEngine;

/*разворачивает объект*/
public class RotateObject : MonoBehaviour {
	public float Speed = 10.0f;//скорость вращения
	void Start () {
		
	}
	void Update () {
		transform.localRotation = 
			Quaternion.Euler (0,0,transform.localRotation.eulerAngles.z + Speed * Time.deltaTime);
	}
}
