using System;
using GooglePlayGames;
using GooglePlayGames.BasicApi.SavedGame;

/// <summary>
/// Writes bytes into an opened cloud save, with the play time that the conflict resolution compares.
/// </summary>
public class SaveGooglePlay {

	public event Action<string> onSaved;

	public void CommitSaveGame (byte[] data, int timePlayed, ISavedGameMetadata metadata) {
		SavedGameMetadataUpdate update = new SavedGameMetadataUpdate.Builder()
			.WithUpdatedPlayedTime(TimeSpan.FromSeconds(timePlayed))
			.Build();
		PlayGamesPlatform.Instance.SavedGame.CommitUpdate(metadata, update, data, OnCommitted);
	}

	// "succes" (sic) is the exact word SynchronizationManager waits for.
	void OnCommitted (SavedGameRequestStatus status, ISavedGameMetadata metadata) {
		if (onSaved != null)
			onSaved(status == SavedGameRequestStatus.Success ? "succes" : "error");
	}
}
