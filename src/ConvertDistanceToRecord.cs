/*
 * On enable, adds the selected car's truncated distance to the stored points record, then flags
 * the odometer and starts a sync. A distance of 123.9 adds 123.
 */
using UnityEngine;

public class ConvertDistanceToRecord : MonoBehaviour 
{
	public selectedgamecar selectedGameCar;
	int record;
	float distance;
	int value;

	void OnEnable()
	{
		distance = selectedGameCar.distance;
		record = PlayerPrefs.GetInt("highwayracer_record");
		value = (int)distance + record;
		PlayerPrefs.SetInt("highwayracer_record",value);
		// The distance is cleared so that enabling this again does not add the same distance
		// twice.
		selectedGameCar.distance = 0;

        FlatOdometer.needUpdatePoints = true;

        SynchronizationManager.obj.StartSyncronize();
    }
}
