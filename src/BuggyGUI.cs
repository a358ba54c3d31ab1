/*
 * Draws a tachometer in the bottom-right corner, with a needle turned by the BuggyCar engine rpm
 * plus the current gear and speed, all read from the BuggyCar on the same object each GUI pass.
 */
using UnityEngine;

public class BuggyGUI : MonoBehaviour {
	//System speedometer
	
	public Texture2D arrow;
	public Texture2D tachoMeter;
	public GUISkin skin;
	private int gearst;
	private float thisAngle = -150; 

	void OnGUI () {	
		
		GUI.skin = skin;

		BuggyCar getInfo = transform.GetComponent<BuggyCar>();
		gearst = getInfo.currentGear;
		
		// The needle angle is rpm/10 - 150: 1500 rpm points at 0, and anything from 2400 up pins
		// at 90.
		thisAngle = getInfo.motorRPM/10-150;
		thisAngle = Mathf.Clamp(thisAngle, -150, 90);
		
		
		GUI.BeginGroup (new Rect (Screen.width-260,Screen.height-260, 800, 600)); 
		
		GUI.Label (new Rect (16,16, 250, 250), tachoMeter);
		
		Matrix4x4 lastMatrix = GUI.matrix;
		// The pivot is the centre of the 250-pixel dial drawn at 16,16 (16 + 125).
		Vector2 arrowPivot = new Vector2(141,141);
		
		
		GUIUtility.RotateAroundPivot(thisAngle, arrowPivot);
		
		Rect arrowRect = new Rect(16, 16,250,250);
		
		GUI.DrawTexture(arrowRect,arrow);
		
		// Restoring the matrix keeps the rotation off the labels drawn after it.
		GUI.matrix = lastMatrix;
		
		
		// Gear 0 is reverse and shows as a red R.
		if(gearst>0){
			GUI.color=Color.green;
			GUI.Label(new Rect(180,165,250,250), string.Empty+gearst);
		}else{
			GUI.color=Color.red;
			GUI.Label(new Rect(180,165,250,250), "R");
		}

		GUI.color=Color.yellow;
		GUI.Label(new Rect (110, 100, 100, 30), (int)getInfo.speed + " KM/H");
		GUI.EndGroup ();
		
		
	}
	
}
