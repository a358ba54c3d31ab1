/*
 * SelectCruiseMode sets the "testtrack" preference to 1 and never clears it.
 */
using UnityEngine;

public class CruiseMode : MonoBehaviour
{
	public void SelectCruiseMode()
	{
			PlayerPrefs.SetInt ("testtrack",1);
	}
}
