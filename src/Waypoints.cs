/*
 * Trigger points on a bus route. An ordinary waypoint moves the bus to its next checkpoint as soon
 * as the collider named Bus enters. A bus stop advances it only after seven seconds inside. Only
 * the client that owns the bus's BusRP advances it. The stop timer resets only after it fires, so
 * time from an earlier, shorter stay counts toward the next one.
 */
using UnityEngine;

public class Waypoints : MonoBehaviour {
    public bool BusStop;
    private float timer;
    private float timerBusStop = 7f;
	void Start () {
		
	}
	
	void Update () {
	    
	}

    void OnTriggerEnter(Collider other)
    {
        // Matches the collider's object name, then finds BusRP on that object's root.
        if (other.name == "Bus" && !BusStop)
        {
            Debug.Log("BUSSS");
            BusRP busRP = GetPerent(other.transform).GetComponent<BusRP>();
            if (busRP.photonView.isMine)
            {
                busRP.NextCheckPoint();
            }
        }
    }

    void OnTriggerStay(Collider other)
    {
        if (other.name == "Bus"&&BusStop)
        {
            BusRP busRP = GetPerent(other.transform).GetComponent<BusRP>();
            if (busRP.photonView.isMine)
            {
                timer += Time.deltaTime;
                if (timer >= timerBusStop)
                {
                    timer = 0;
                    busRP.NextCheckPoint();
                }
            }
        }
    }


    private Transform GetPerent(Transform tr)
    {
        if (tr.parent == null )
        {
            return tr;
        }
        else
        {
            return GetPerent(tr.parent);
        }
    }
}
