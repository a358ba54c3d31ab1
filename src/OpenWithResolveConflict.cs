using System;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;

/// <summary>
/// Opens the named cloud save; a conflict is resolved toward the longest play time.
/// </summary>
public class OpenWithResolveConflict {

	public string filename;

	public void OpenWithConflictResolution (Action<SavedGameRequestStatus, ISavedGameMetadata> callback) {
		PlayGamesPlatform.Instance.SavedGame.OpenWithAutomaticConflictResolution(filename,
			DataSource.ReadCacheOrNetwork, ConflictResolutionStrategy.UseLongestPlaytime, callback);
	}
}
