using UnityEngine;

public class TimeToLabel : MonoBehaviour {

	public GameTime gameTime;
	public UILabel timeLabel;
	// Update is called once per frame
	void Update () {
		// Copied every frame so the label follows the running game clock.
		timeLabel.text = gameTime.oclockstring;
	}
}
