using UnityEngine;

public class getdevicevideoname : MonoBehaviour {

	// Read on demand, so it is ready even in another script's Awake.
	public string graphicsname {
		get { return SystemInfo.graphicsDeviceName; }
	}
}
