/*
 * A component with no fields or behaviour, so attaching it only marks a GameObject.
 */
using UnityEngine;

public class Exlopadble : MonoBehaviour {
	
}
