/*
 * Spawns trafficNumber cars in every lane, spread along z around the player's car, and configures
 * each car's trafic component with the range, speeds, player, lane and turn data. The static obj
 * points to the instance that started most recently.
 */
using UnityEngine;

public class CreateTraffic : MonoBehaviour 
{	
    public static CreateTraffic obj;

	public GameObject CarsParent;
    public int trafficNumber;
	public float minSpeed;
	public float maxSpeed;
	
	public float distance; 

	GameObject selectedCar;

    [System.Serializable]
    public class Lanes
    {
        /// <summary>
        /// x coordinate of the lane; each car spawned in it gets this x.
        /// </summary>
        public float positionX;

        /// <summary>
        /// Cars in a backward lane are turned 180 degrees and flagged reverse.
        /// </summary>
        public bool backward;
        
        public GameObject trafficPrefab;
        public bool canTurnLeft;
        public bool canTurnRight;
        public float turnLeftX;
        public float turnRightX;

    }
    public Lanes[] lanes;

	// Use this for initialization
	void Start () 
	{
        obj = this;

		// Overrides the inspector value; it is 5 when the key has never been set.
		trafficNumber = PlayerPrefs.GetInt("trafficvolume",5);
		float step = distance/trafficNumber;
		
		selectedCar = CarsParent.GetComponent<selectedgamecar>().selectedCar;
		
		for (int l = 0; l <= lanes.Length-1; l++) 
		{
			for (int i = 1; i <= trafficNumber; i++) 
			{
                GameObject CarsModuleInstantiate;
                if (lanes[l].backward==true)
                {
                    // Car i's base z is player z - distance + 2·step·i, plus a random 0..2·step.
                    // With distance 100 and 5 cars, step is 20, so car 1 lands 60 to 20 behind the
                    // player and car 5 lands 100 to 140 ahead.
                    CarsModuleInstantiate = Instantiate (lanes[l].trafficPrefab, new Vector3 (lanes[l].positionX, 0, selectedCar.transform.position.z - distance + (step*2) * i + Random.Range(0,(step*2))), Quaternion.Euler (0, 180, 0)) as GameObject;

                    CarsModuleInstantiate.GetComponent<trafic>().reverse = true;
                }
                else
                {
                    CarsModuleInstantiate = Instantiate (lanes[l].trafficPrefab, new Vector3 (lanes[l].positionX, 0, selectedCar.transform.position.z - distance + (step*2) * i + Random.Range(0,(step*2))), Quaternion.Euler (0, 0, 0)) as GameObject;
                }
				

				//magic
				if (CarsModuleInstantiate.transform.position.z <= selectedCar.transform.position.z+9 && CarsModuleInstantiate.transform.position.z >= selectedCar.transform.position.z-9) 
				{
					CarsModuleInstantiate.transform.position = new Vector3(CarsModuleInstantiate.transform.position.x, CarsModuleInstantiate.transform.position.y, selectedCar.transform.position.z-10);
				}
				//endmagic
				
				CarsModuleInstantiate.name = "Traffic" + (l + 1);
				CarsModuleInstantiate.transform.parent = gameObject.transform; 
				
				// The same range is used both ahead and behind the player.
				CarsModuleInstantiate.GetComponent<trafic> ().distanceforward = distance;
                CarsModuleInstantiate.GetComponent<trafic> ().distanceback = distance;
				CarsModuleInstantiate.GetComponent<trafic> ().speedmin = minSpeed;
				CarsModuleInstantiate.GetComponent<trafic> ().speedmax = maxSpeed;
				CarsModuleInstantiate.GetComponent<trafic> ().player = selectedCar;
				CarsModuleInstantiate.GetComponent<trafic> ().currentProps = CarsParent;
                CarsModuleInstantiate.GetComponent<trafic>().canTurnLeft = lanes[l].canTurnLeft;
                CarsModuleInstantiate.GetComponent<trafic>().canTurnRight = lanes[l].canTurnRight;
                CarsModuleInstantiate.GetComponent<trafic>().turnLeftX = lanes[l].turnLeftX;
                CarsModuleInstantiate.GetComponent<trafic>().turnRightX = lanes[l].turnRightX;
			
				CarsModuleInstantiate.GetComponent<trafic> ().currentLane = l;
			}
		}
	}

	// Update is called once per frame
	void Update () 
	{
	}
}
