/*
 * Stores a door state integer and pushes each new value to the Animator parameter.
 */
using UnityEngine;

public class OpenDoor : MonoBehaviour
{
	Animator anim; 
	int openOrCloseDoor = 0;
	public int OpenOrCloseDoor_int{
		get{ 
			return openOrCloseDoor;
		}
		set{
			openOrCloseDoor = value;
			anim.SetInteger ("DoorOpenOrClose_int", openOrCloseDoor);
		}
	}

	/// <summary>
	/// Caches the Animator so that later setter calls have it.
	/// </summary>
	void Awake () {
		anim = GetComponent<Animator> ();
	}

	public void OpenOrCloseDoor (int CloseOpenDr)
	{
		OpenOrCloseDoor_int = CloseOpenDr;
	}
}
