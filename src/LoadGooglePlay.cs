using System;
using GooglePlayGames;
using GooglePlayGames.BasicApi.SavedGame;

/// <summary>
/// Reads an opened cloud save's bytes.
/// </summary>
public class LoadGooglePlay {

	public event Action<byte[]> onLoadedReturnByte;

	public void StartLoad (ISavedGameMetadata metadata) {
		PlayGamesPlatform.Instance.SavedGame.ReadBinaryData(metadata, OnRead);
	}

	// A failed read passes on what it got (maybe null); the caller's deserialization reports it.
	void OnRead (SavedGameRequestStatus status, byte[] data) {
		if (onLoadedReturnByte != null)
			onLoadedReturnByte(data);
	}
}
