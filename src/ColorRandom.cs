/*
 * Picks one random paint and applies it to every listed car at material slot materialId. This runs
 * once on the first Update after Start, and again each time action is set true.
 */
using UnityEngine;

public class ColorRandom : MonoBehaviour 
{
    public Material[] paints;
    public GameObject[] car;
    public int materialId = 1;
    public bool action;

	// Use this for initialization
	void Start () 
    {
        action = true;
	}
	
	// Update is called once per frame
	void Update () 
    {
        if (action == true)
        {
            // The integer overload excludes the upper bound, so the index is 0..Length-1. One
            // index is shared, so all the cars get the same paint.
            int index = UnityEngine.Random.Range(0, paints.Length);
            

            if (car.Length > 0)
            {
                for (int i = 0; i < car.Length; i++)
                {
                    // The materials array is edited and then assigned back below; assigning it
                    // back is what applies the change.
                    Material[] mats = car[i].GetComponent<Renderer>().materials;

                    // With one material and materialId 1, 0 < 1, so slot 0 is replaced instead.
                    if (mats.Length - 1 < materialId)
                    {
                        mats[0] = paints[index];
                    }
                    else
                    {
                        mats[materialId] = paints[index];
                    }

                    car[i].GetComponent<Renderer>().materials = mats;
                }
            }

            action = false;
        }
	}
}
