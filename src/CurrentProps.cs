using UnityEngine;

/// <summary>
/// Holds the player car reference, which other scripts read on Start.
/// </summary>
public class CurrentProps : MonoBehaviour
{
    public GameObject car;

	// Use this for initialization
	void Start ()
    {
	
	}
}
