using UnityEngine;

public class GameController : MonoBehaviour {

	// Physics step in seconds; GameStart sets it from the graphics level.
	public static float timeStep = 0.02f;
	// Positive: the next menu load starts a run at once (CheckIfRestart).
	public static int restartStatus;
	// Positive: no screen recording and no replay buttons.
	public static int recordingDisable;
}
