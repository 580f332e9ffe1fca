/*
 * On-screen button input for a ship, reached through a singleton. Forward and back set y straight
 * to 1 or -1. Left and right only set flags, and Update eases x toward -1 or 1 at 7 units per
 * second, or back to 0 at 9 units per second when neither is held.
 */
using UnityEngine;

public class ShipContollerAxis : MonoBehaviour {
	

	public float x ;
	public float y ;
	public bool left;
	public bool righ;
	public static ShipContollerAxis Instance { get; private set; }
	/// <summary>
	/// Last one to wake becomes Instance.
	/// </summary>
	void Awake() {
		Instance=this;
	}
	public void ButtonDownLeft(){left=true;}
	public void ButtonUpLeft(){left=false;}
	public void ButtonDownRight(){righ=true;}
	public void ButtonUpRight(){righ=false;}
	public void ButtonDownForward(){y=1;}
	public void ButtonUpForward(){y=0;}
	public void ButtonDownBack(){y=-1;}
	public void ButtonUpBack(){y=0;}
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// From 0 with left held, x reaches -1 after about 0.14 seconds. With both held, the two
		// moves cancel out.
		if(left)x=Mathf.MoveTowards(x,-1,Time.deltaTime*7);
		if(righ)x=Mathf.MoveTowards(x,1,Time.deltaTime*7);
		// Centring at 9 per second is faster than steering at 7 per second.
		if(!left&&!righ)x=Mathf.MoveTowards(x,0,Time.deltaTime*9);
	}
}
