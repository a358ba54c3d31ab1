/*
 * When any collider enters this trigger, the car is moved to height yPosition at its current x and
 * z, and its rotation is reset.
 */
using UnityEngine;

public class CarResetUnderRoad : MonoBehaviour 
{
    public GameObject car;
    public GameObject currentProps;
    public float yPosition;

    // Use this for initialization
    void Start () 
    {
        CurrentProps currentRefs = currentProps.GetComponent<CurrentProps>();
        // Replaces the inspector value with the car held by CurrentProps.
        car = currentRefs.car;
    }

    // Update is called once per frame
    void Update () 
    {

    }

    void OnTriggerEnter(Collider Player)
    {
        car.transform.position = new Vector3(car.transform.position.x, yPosition, car.transform.position.z);
        car.transform.rotation = Quaternion.identity;
    }
}
