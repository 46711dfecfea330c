/*
 * Tracks the car along the child transforms of the "WayPoint Container" object in order and moves
 * on when the car comes within dist of the next one. The waypoint just passed is kept in wayPoint.
 * Each frame the wrong-way HUD is shown when the car faces away from that waypoint, and the passed
 * count is copied to PercentageCalculate. ResetCar moves the car onto that waypoint.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class CarResetAndWrongWay : MonoBehaviour{
    public GameObject waypointContainer;
    private Transform[] waypoints;
    private int currentWaypoint;
    public Transform wayPoint;
    public int myWayPoint;
    public float dist;
    public int angle;
    public GameObject WrongWayHUD;
    bool reset;
	public int mag;
	public int MaxAngle;
	
    public CarResetAndWrongWay (){
        dist = 5;
        reset = true;
		MaxAngle = 90;
    }
    
    // Use this for initialization
    public virtual void Start (){
        waypointContainer = GameObject.Find("WayPoint Container");
        GetWaypoints();
    }
    
    // Update is called once per frame
    public virtual void Update (){
        NavigateTowardsWaypoint();
        // Vector3.Angle gives 0 to 180 degrees, so with MaxAngle 90 a car facing straight back
        // (180) shows the HUD.
        angle = (int) (Vector3.Angle(wayPoint.transform.forward, transform.forward));
        if (angle > MaxAngle)
            WrongWayHUD.SetActive(true);
        else
            WrongWayHUD.SetActive(false);
		GetComponent<PercentageCalculate>().myWayPoint = myWayPoint;
    }
    
    public virtual void GetWaypoints (){
		var transforms = waypointContainer.GetComponentsInChildren<Transform>();
        // GetComponentsInChildren includes the container itself, so the array holds one slot fewer
        // and is packed with only the children.
        waypoints = new Transform[transforms.Length - 1];
        int j = 0;
        foreach (Transform t in transforms){
            if (t != waypointContainer.transform){
                waypoints[j] = t;
                j++;
            }
        }
    }
    
    public virtual void NavigateTowardsWaypoint (){
        // The target is lowered to the car's own height, so only the flat distance, in the car's
        // local space, counts.
        Vector3 relativePos = transform.InverseTransformPoint(new Vector3(waypoints[currentWaypoint].position.x, transform.position.y, waypoints[currentWaypoint].position.z));
        // wayPoint is the last waypoint reached, or the first one before any has been reached.
        if (currentWaypoint > 0)
            wayPoint = waypoints[currentWaypoint - 1];
        else
            wayPoint = waypoints[currentWaypoint];
        mag = (int) relativePos.magnitude;
		
        if (relativePos.magnitude < dist)
        {
            currentWaypoint++;
			// myWayPoint never wraps, so it counts waypoints across laps. With 10 waypoints,
			// passing the last one sets currentWaypoint to 0 and myWayPoint to 10.
			myWayPoint++;
            if (currentWaypoint >= waypoints.Length)
                currentWaypoint = 0;
        }
    }
    
    public virtual void ResetCar (){
        if (reset){
            transform.position = wayPoint.position;
            transform.rotation = wayPoint.rotation;
            // The flag blocks further resets until the Reset coroutine restores it after 4
            // seconds.
            reset = false;
            StartCoroutine(Reset());
        }
    }
    
    public virtual IEnumerator Reset (){
        yield return new WaitForSeconds(4);
        reset = true;
    }
}
