/*
 * On enable, reads the "transmission", "controls" and "nitro" preferences to choose which
 * slow-motion button, transmission panel and controls panel are shown, and where the buttons sit.
 */
using UnityEngine;

public class ControllButtons : MonoBehaviour 
{
	public GameObject slowmotionleft;
	public GameObject slowmotionright;
	public GameObject transmission;
	public GameObject controls;

	void OnEnable()
	{
		// The cases are tried in order. A transmission value other than 0 or 1 with controls 0, or
		// a controls value other than 0 or 1, matches none of them and leaves these objects as
		// they were.
		if(PlayerPrefs.GetInt("transmission")==1 && PlayerPrefs.GetInt("controls")==0)
		{
			slowmotionleft.SetActive(true);
			slowmotionright.SetActive(false);
			// With the transmission panel showing, the left button is moved to x = 164.
			slowmotionleft.transform.localPosition = new Vector3 (164, slowmotionleft.transform.localPosition.y, slowmotionleft.transform.localPosition.z);

			transmission.SetActive(true);
			controls.SetActive(false);
		}


		else if(PlayerPrefs.GetInt("transmission")==0 && PlayerPrefs.GetInt("controls")==0)
		{
			transmission.SetActive(false);
			
			slowmotionleft.SetActive(true);
			slowmotionright.SetActive(false);

            controls.SetActive(false);
		}

		else if(PlayerPrefs.GetInt("controls")==1)
		{
			controls.SetActive(true);
			transmission.SetActive(false);
			
			slowmotionleft.SetActive(false);
			slowmotionright.SetActive(true);
		}



		// Independent of the branches above: owning nitro moves the right button to x = -164.
		if(PlayerPrefs.GetInt("nitro")==1)
		{
			slowmotionright.transform.localPosition = new Vector3 (-164, slowmotionright.transform.localPosition.y, slowmotionright.transform.localPosition.z);
		}
	}

	// Update is called once per frame
	void Update () 
	{

	}
}
