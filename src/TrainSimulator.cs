/*
 * Moves a chain of train parts along waypoints taken from the children of a container. Each part
 * keeps its own waypoint index in currentWaypoins. The lead part's move also changes the shared
 * currentSpeed from an acceleration level set with keys. StartTrain chooses a forward or reverse
 * direction and shifts every index one step. FixedUpdate moves each part toward its waypoint and
 * wraps the returned index into range.
 */
using System.Collections.Generic;
using UnityEngine;

public class TrainSimulator : MonoBehaviour { 
    public GameObject waypoinContainer;
    public List<Transform> waypoints = new List<Transform>();
    public GameObject[] trainparts;
    public AnimationCurve startCurve;
    public Transform curpoint ;
    /// <summary>
    /// One index per train part, in the same order as trainparts; index 0 belongs to the lead part.
    /// </summary>
    public List<int> currentWaypoins;
    public float speed;
    public float currentSpeed;
    private float starTime;
    public int direction;
    public int acceleration = 0;
    public float acc = 0;
    public int first = 1;
    public float turnSpeed = 80;
    public RaycastHit hit;
    /// <summary>
    /// Adds a starting index of 0 for each part, so currentWaypoins lines up with trainparts.
    /// </summary>
    void Start () {
		for(int i = 0;i<trainparts.Length;i++)
		currentWaypoins.Add(0);
		waypoints = GetWaypoints ();
	}
	
	// Update is called once per frame
	void Update () {
		
        // The level has no bound. Levels outside -3 to 3 match no branch in FixedUpdate, so acc
        // keeps its previous value.
        if (Input.GetKeyDown("e"))
        {
            acceleration++;
        }
        if (Input.GetKeyDown("g"))
        {
            acceleration--;
        }
        if (Input.GetKeyDown("r"))
        {
        }
	}
    void FixedUpdate()
    {
        // Maps levels to acceleration: ±1 gives ±0.001, ±2 gives ±0.005, ±3 gives ±0.008, and 0
        // gives none.
        if (acceleration == -1)
        {
            acc = -0.001f;
        }

        if (acceleration == -2)
        {
            acc = -0.005f;
        }
        if (acceleration == -3)
        {
            acc = -0.008f;
        }
        if (acceleration == 0)
        {
            acc = 0;
        }
        if (acceleration == 1)
        {
            acc = 0.001f;
        }

        if (acceleration == 2)
        {
            acc = 0.005f;
        }
        if (acceleration == 3)
        {
            acc = 0.008f;
        }



        if (currentWaypoins[0]< 0 )
        {
            direction = 0;
        }
        else
        {
            for (int i = 0; i < trainparts.Length; i++)
            {
                int n = MoveTransformTowardsWaypoin(trainparts[i].transform, currentWaypoins[i]);
                // Wraps the index into the list. With 20 waypoints, 20 becomes 0 and -1 becomes
                // 19.
                n = n > waypoints.Count - 1 ? 0 : (n < 0 ? (waypoints.Count - 1) : n);
                currentWaypoins[i] = n;
            }
        }
      
        
    }

    public void StartTrain()
    {
        Debug.Log("StartTrain");
        // A lead index below 10 starts forward travel, stepping each index one ahead. A higher
        // index starts reverse travel, but only while stopped.
        if (currentWaypoins[0]<10 ) //запуск состава
        {
            direction = 1;
            for(int i =0; i<currentWaypoins.Count;i++)
            {
                currentWaypoins[i]+=1;
                 
                
            }
        }
        else if (direction==0)
        {
            direction = -1;
            for (int i = 0; i < currentWaypoins.Count; i++)
            {
                currentWaypoins[i] -= 1;
              
            }
        }
        // Sets starTime two seconds ahead, so startCurve is sampled at negative times for the
        // first two seconds.
        starTime = Time.time+2f;
    }
    
    /// <summary>
    /// Iterating a Transform visits its direct children in hierarchy order; they are appended to
    /// the existing list.
    /// </summary>
    List<Transform> GetWaypoints()
    {
        Transform tr = waypoinContainer.GetComponentInChildren<Transform>();
        foreach (Transform tra in tr)
        {
            if (tra != waypoinContainer.transform)
            {
                waypoints.Add(tra);
                Debug.Log("Waypont");
                Vector3 pos = new Vector3(0.375f,0,0);
                tr.Translate(pos,Space.Self);
            }
        }
        return waypoints;
    }

    /// <summary>
    /// Only the lead part's call changes currentSpeed: by startCurve at (now - starTime) / 10,
    /// times acc. For example, 5 s after starTime the curve is read at 0.5. Negative speed is then
    /// replaced by 0.001, so reverse travel comes from direction, not from speed.
    /// </summary>
    int MoveTransformTowardsWaypoin(Transform tpartTF, int currentWaypoin){
        if (tpartTF == trainparts[0].transform)
            currentSpeed += startCurve.Evaluate((Time.time-starTime)/10) * acc;
        
        if (currentSpeed != 0 && currentSpeed <= 0 )
        {
            currentSpeed = 0.001f;
        }
        float speedThisTime = currentSpeed * Time.smoothDeltaTime;
        Vector3 endPos = Vector3.MoveTowards(tpartTF.position,waypoints[currentWaypoin].position,speedThisTime);

        float distance = Vector3.Distance(tpartTF.position,endPos);

        // When this step would pass the waypoint by more than 0.001, the index moves one step in
        // direction and the move is retargeted. An index that leaves the list is returned unmoved,
        // and FixedUpdate wraps it.
        if(speedThisTime-distance > 0.001 ){
            currentWaypoin += direction;
            if(currentWaypoin >= 0  && currentWaypoin < waypoints.Count ){
                endPos = Vector3.MoveTowards(tpartTF.position,waypoints[currentWaypoin].position,speedThisTime);
            }
            else{
                return currentWaypoin;
            }
        }

        tpartTF.position = endPos;
        Quaternion realRotation = Quaternion.Euler(Vector3.zero);
        if(waypoints[currentWaypoin].transform.position - endPos !=  new Vector3 (0,0,0) ){ 
            realRotation = Quaternion.LookRotation(waypoints[currentWaypoin].transform.position - endPos);
        }
        Vector3 vector = (waypoints[currentWaypoin].transform.position - endPos).normalized;
        // Measured between the waypoint's own forward axis and the travel direction, in degrees.
        float angle = Vector3.Angle(waypoints[currentWaypoin].transform.forward, vector);
            float slerpspeed = 0.001f;
     
        // Above 0.001 degrees the part turns gradually, and only once speed exceeds 0.01, with t =
        // (0.001 / angle) * turnSpeed. For example, 8 degrees and turnSpeed 80 give t = 0.01.
        // Smaller angles snap straight to the target rotation.
        if (slerpspeed < angle)
        {

            if (currentSpeed > 0.01)
                tpartTF.rotation = Quaternion.Slerp(tpartTF.rotation, realRotation, (slerpspeed / angle) * turnSpeed);
        
        }
        else
        {
            tpartTF.rotation = realRotation;
        }  

        return currentWaypoin;
    }

}
