/*
 * Drives a camera that either trails a target or jumps to one of a set of fixed views, and draws a
 * small panel with help text and two scene-loading buttons. Pressing C steps Switch through
 * 0..cameraSwitchView.Length and then back to 0. At 0 the camera follows the target; any other
 * value n copies the pose of cameraSwitchView[n-1].
 */
using UnityEngine;

public class BuggyCam : MonoBehaviour {
	public Transform target;
	public float smooth = 0.3f;
 	public float distance = 5.0f;
	float yVelocity;

	public Transform[] cameraSwitchView;
	int Switch=0;
	public GUISkin skin;

	void Update  (){
		if(Input.GetKeyDown(KeyCode.C)){
			Switch++;
			if(Switch > cameraSwitchView.Length){
				Switch = 0;
			}
		}
		if (Switch == 0) {
			// Only yaw is smoothed, so the camera swings round behind the target over about smooth
			// seconds while height and aim follow at once.
			float yAngle = Mathf.SmoothDampAngle (transform.eulerAngles.y ,target.eulerAngles.y, ref yVelocity, smooth);
			Vector3 position = target.position;
			// The offset is 1 up and distance back in the smoothed yaw frame; with distance 5 and
			// yaw 90 the camera sits 5 units along negative world X from the target.
			position += Quaternion.Euler (0, yAngle,0) * new Vector3 (0 , 1.0f,-distance);
			transform.position = position;
			
			transform.LookAt(new Vector3(target.position.x , target.position.y + 1.0f,target.position.z));
		}else if(Switch != 0){
			transform.position = cameraSwitchView[Switch-1].position;
			transform.rotation = cameraSwitchView[Switch-1].rotation;
		}
	}

	public void OnGUI ()
	{
		//	The UI
		GUI.skin = skin;
		GUI.Box (new Rect (5, 5, 200, 150), string.Empty);
		GUI.Label (new Rect (10, 10, 200, 50), "Press C - Swich Camera");
		GUI.Label (new Rect (10, 30, 200, 50), "Press Space - Brake");
		
		// The two buttons load scene index 0 or 1 from the build list.
		if (GUI.Button(new Rect (15, 60, 100, 30), "BuggyCar")) {
			Application.LoadLevel(0);
		}
		if (GUI.Button(new Rect (15, 100, 100, 30), "JeepCar")) {
			Application.LoadLevel(1);
		}
	}
}
