/*
 * Check compares the field's text with one exact phrase. On a match it adds one million to the
 * stored points record and flags the odometer for refresh; any other text gets an error message in
 * the same field.
 */
using UnityEngine;

public class CheckCode : MonoBehaviour 
{
    public UIInput input;

    void OnEnable()
    {
        input.value = "Enter code";
    }

    public void Check()
    {
        if (input.value == "Give me million")
        {
            PlayerPrefs.SetInt("highwayracer_record", PlayerPrefs.GetInt("highwayracer_record")+1000000);
            input.value = "You got million";

            FlatOdometer.needUpdatePoints = true;
        }
        else
        {
            input.value = "Wrong code!";
        }
    }
}
