using UnityEngine;

/// <summary>
/// Builds a ring of road modules along z, each with a forward and a backward transition placed just
/// past its ends, and wires every transition's road_new component to other modules in the ring.
/// Only the middle module's transitions start active. Finally the cars and traffic parents are
/// moved to the middle module's z, and the template objects are destroyed.
/// </summary>
public class CreateRoads : MonoBehaviour 
{
    public int NumberOfRoads;
    public float RoadLenght;

    public GameObject CarsParent;
    public GameObject TrafficParent;
    public GameObject FogParent;


    public GameObject[] RoadExample;
    public GameObject RoadForwardTransitionExample;
    public GameObject RoadBackwardTransitionExample;
    /// <summary>
    /// Index of the centre module; with an odd count the same number of modules lie on each side.
    /// </summary>
    private int MiddleRoad;

    [System.Serializable]
    public class Transitions
    {
        public GameObject RoadModule;
        public GameObject RoadForwardTransition;
        public GameObject RoadBackwardTransition;
    }
    /// <summary>
    /// Rebuilt in Start; the index equals the module's position in z order.
    /// </summary>
    public Transitions[] transition;



    void Start()
    {
        float roadCount = NumberOfRoads;

        // Even counts become odd: 4 / (4/2) = 2, so 4 becomes 5. For 5 the result is 5 / 2 = 2.5,
        // so it stays 5.
        if(roadCount / (NumberOfRoads / 2) == 2)
        {
            NumberOfRoads = NumberOfRoads+1;
        }

        MiddleRoad = NumberOfRoads / 2;
        transition = new Transitions[NumberOfRoads];


        for (int i = 0; i <= NumberOfRoads - 1; i++)
        {
            transition[i] = new Transitions();

            

            // Module i is a random template placed at z = RoadLenght × i.
            GameObject RoadInstantiate = Instantiate(RoadExample[Random.Range(0, RoadExample.Length)], new Vector3(0, 0, RoadLenght * i), Quaternion.Euler(0, 0, 0)) as GameObject;
            // Placed 20 units beyond half a module length from the module's centre; the backward
            // transition mirrors this.
            GameObject RoadForwardTransitionInstantiate = Instantiate(RoadForwardTransitionExample, new Vector3(0, 0, RoadInstantiate.transform.position.z + (RoadLenght/2) + 20), Quaternion.Euler(0, 0, 0)) as GameObject;
            GameObject RoadBackwardTransitionInstantiate = Instantiate(RoadBackwardTransitionExample, new Vector3(0, 0, RoadInstantiate.transform.position.z - (RoadLenght/2) - 20), Quaternion.Euler(0, 0, 0)) as GameObject;


            transition[i].RoadModule = RoadInstantiate;
            transition[i].RoadForwardTransition = RoadForwardTransitionInstantiate;
            transition[i].RoadBackwardTransition = RoadBackwardTransitionInstantiate;


            // Modules are named "1".."N"; transitions take the template name plus the same number.
            RoadInstantiate.name = string.Empty + (i + 1);
            RoadForwardTransitionInstantiate.name = RoadForwardTransitionExample.name + (i + 1);
            RoadBackwardTransitionInstantiate.name = RoadBackwardTransitionExample.name + (i + 1);


            // The transitions are children of their module, so moving a module carries them along.
            RoadInstantiate.transform.parent = gameObject.transform;
            RoadForwardTransitionInstantiate.transform.parent = RoadInstantiate.transform;
            RoadBackwardTransitionInstantiate.transform.parent = RoadInstantiate.transform;


            transition[i].RoadModule.SetActive(true);
            transition[i].RoadForwardTransition.SetActive(false);
            transition[i].RoadBackwardTransition.SetActive(false);
        }





        for (int i = 0; i <= NumberOfRoads-1; i++)
        {
            // Forward transition i gets the module MiddleRoad steps behind it, wrapping around.
            // With 5 modules, i = 0 gets 3 and i = 4 gets 2.
            int movedModule = i - MiddleRoad;

            if(movedModule < 0)
            {
                movedModule = NumberOfRoads+ movedModule;
            }

            transition[i].RoadForwardTransition.GetComponent<road_new>().ModuleChangeZ = transition[movedModule].RoadModule;
            // One full ring length, e.g. 100 × 5 = 500.
            transition[i].RoadForwardTransition.GetComponent<road_new>().zPositionAdd = RoadLenght * NumberOfRoads;


            

            int otherAssign = i+1;

            if (otherAssign > NumberOfRoads - 1)
            {
                // Only i = N-1 reaches this: N - N = 0, so the last module wraps to the first.
                otherAssign = NumberOfRoads - otherAssign;
            }
            
            
            
            // Points at the next module's transitions and at this module's own backward
            // transition.
            transition[i].RoadForwardTransition.GetComponent<road_new>().activate = new GameObject[2];
            transition[i].RoadForwardTransition.GetComponent<road_new>().activate[0] = transition[otherAssign].RoadForwardTransition;
            transition[i].RoadForwardTransition.GetComponent<road_new>().activate[1] = transition[otherAssign].RoadBackwardTransition;

            transition[i].RoadForwardTransition.GetComponent<road_new>().deactivate = new GameObject[1];
            transition[i].RoadForwardTransition.GetComponent<road_new>().deactivate[0] = transition[i].RoadBackwardTransition;
        }




        for (int i = 0; i <= NumberOfRoads-1; i++)
        {
            // Backward transition i gets the module MiddleRoad steps ahead, wrapping around. With
            // 5 modules, i = 4 gets 1.
            int movedModule = i + MiddleRoad;

            if(movedModule > NumberOfRoads-1)
            {
                movedModule = movedModule - NumberOfRoads;
            }

            transition[i].RoadBackwardTransition.GetComponent<road_new>().ModuleChangeZ = transition[movedModule].RoadModule;
            transition[i].RoadBackwardTransition.GetComponent<road_new>().zPositionAdd = RoadLenght * -NumberOfRoads;




            int otherAssign = i-1;

            // Only i = 0 reaches this and wraps to N-1.
            if (otherAssign < 0)
            {
                otherAssign = NumberOfRoads + otherAssign;
            }
            
            
            transition[i].RoadBackwardTransition.GetComponent<road_new>().activate = new GameObject[2];
            transition[i].RoadBackwardTransition.GetComponent<road_new>().activate[0] = transition[otherAssign].RoadForwardTransition;
            transition[i].RoadBackwardTransition.GetComponent<road_new>().activate[1] = transition[otherAssign].RoadBackwardTransition;

            transition[i].RoadBackwardTransition.GetComponent<road_new>().deactivate = new GameObject[1];
            transition[i].RoadBackwardTransition.GetComponent<road_new>().deactivate[0] = transition[i].RoadForwardTransition;
        }
       

        //init object's destroy
        for (int i = 0; i < RoadExample.Length; i++)
        {
            Destroy(RoadExample[i]);
        }

        Destroy(RoadForwardTransitionExample);
        Destroy(RoadBackwardTransitionExample);

        // Only the centre module's transitions start active; every other transition was made
        // inactive at creation.
        transition[MiddleRoad].RoadForwardTransition.SetActive(true);
        transition[MiddleRoad].RoadBackwardTransition.SetActive(true);

        // With a length of 100 and 5 modules, both parents move to z = 200 and keep their x and y.
        CarsParent.transform.position = new Vector3(CarsParent.transform.position.x,CarsParent.transform.position.y,transition[MiddleRoad].RoadModule.transform.position.z);
        TrafficParent.transform.position = new Vector3(TrafficParent.transform.position.x, TrafficParent.transform.position.y, transition[MiddleRoad].RoadModule.transform.position.z);
    }





    void Update ()
    {
    }
}
