using UnityEngine;
using GooglePlayGames;

public static class AditionalGPG {

	// Makes Play Games the platform behind Social.
	public static void InitGPG () {
		PlayGamesPlatform.Activate();
	}

	// SynchronizationManager stores 1 in "IsConnectedCloud" when the last sign-in succeeded.
	public static bool IsConnected () {
		return PlayerPrefs.GetInt("IsConnectedCloud") == 1;
	}
}
