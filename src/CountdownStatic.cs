/*
 * Keeps a static countdown loaded from PlayerPrefs and lowers it by real time that ignores
 * timeScale. The value is saved back each time it passes a 5-second checkpoint.
 */
using UnityEngine;

public class CountdownStatic : MonoBehaviour 
{
    public static float countdown;
    public static float countinvoke;

    // Use this for initialization
    void Start () 
    {
        countdown = PlayerPrefs.GetFloat("countdown");
        countinvoke = PlayerPrefs.GetFloat("countdown");
    }
	
	// Update is called once per frame
	void Update () 
    {
        countdown -= Time.unscaledDeltaTime;

        // Starting at 100, the first frame saves about 99.98 and sets the checkpoint to 95; the
        // next saves happen below 95, then below 90.
        if (countdown < countinvoke)
        {
            PlayerPrefs.SetFloat("countdown", countdown);
            countinvoke -= 5;
        }
    }
}
