/*
 * Turns on-screen button presses into aircraft axis values: y jumps straight to 1, -1 or 0, while
 * Update eases x toward -1, 1 or 0 each frame. Awake publishes the component as Instance, and
 * enabling or disabling it resets Engine to true and shows TurnOn over TuronOff.
 */
using UnityEngine;
using UnityEngine.UI;

public class MobileAirCraftAXis : MonoBehaviour {
    public float x,y;

    public bool left,righ;

    public static MobileAirCraftAXis Instance { get; private set; }
    public bool Engine = true;
    public GameObject TurnOn, TuronOff;
    public void EngineTurnOrOFF () {
        Engine = !Engine;
    }
    private void OnDisable () {
        Engine = true;
        TurnOn.SetActive (true);
        TuronOff.SetActive (false);
    }
    private void OnEnable () {
        Engine = true;
        TurnOn.SetActive (true);
        TuronOff.SetActive (false);
    }

    void Awake ()
    {
        Instance = this;
    }
    public void ButtonDownLeft()
    {
        left = true;
    }
    public void ButtonUpLeft() 
    {
        left = false;
    }

    public void ButtonDownRight()
    {
        righ = true;
    }
    public void ButtonUpRight() 
    {
        righ = false;
    }
    public void ButtonDownForward()
    {
        y = 1;
    }
    public void ButtonUpForward() 
    {
        y = 0;
    }
    public void ButtonDownBack() 
    {
        y = -1;
    }
    public void ButtonUpBack() 
    {
        y = 0;
    }

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        // With both left and right held, the two steps cancel: from x = 0 at 0.1 s, x goes to
        // -0.7, then back to 0.
        if (left) x = Mathf.MoveTowards(x, -1, Time.deltaTime * 7f);
        if(righ) x = Mathf.MoveTowards(x, 1, Time.deltaTime * 7f);
        // Centering runs at 9 units per second, so from 1 it reaches 0 in about 0.11 s.
        if (!left&&!righ) x = Mathf.MoveTowards(x, 0, Time.deltaTime * 9f);
    }
}
