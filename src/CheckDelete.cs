/*
 * Check requires the exact confirmation phrase. On a match it opens the cloud save named by
 * SynchronizationManager.obj.saveName through the Play Games saved-game client, and the callback
 * deletes that save. The outcome is shown in the input field as localized text.
 */
using UnityEngine;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;
using GooglePlayGames;

public class CheckDelete : MonoBehaviour 
{
    public UIInput input;
    public carselector carSelector;

    void OnEnable()
    {
        input.value = I2.Loc.ScriptLocalization.Get("type_here");
    }

    public void Check()
    {
        if (input.value == "DELETE CLOUD DATA")
        {
            DeleteGameData(SynchronizationManager.obj.saveName);
        }
        else
        {
            input.value = I2.Loc.ScriptLocalization.Get("incorrect_text");
        }
    }

    void DeleteGameData(string filename) 
    {
        ISavedGameClient savedGameClient = PlayGamesPlatform.Instance.SavedGame;
        // Opening is asynchronous, and DeleteSavedGame receives the result. The save is read from
        // cache or network, and conflicts keep the version with the longest playtime.
        savedGameClient.OpenWithAutomaticConflictResolution(filename, DataSource.ReadCacheOrNetwork,
            ConflictResolutionStrategy.UseLongestPlaytime, DeleteSavedGame);
    }

    public void DeleteSavedGame(SavedGameRequestStatus status, ISavedGameMetadata game) {
        // Any status other than Success only shows the failure text and deletes nothing.
        if (status == SavedGameRequestStatus.Success) {
            ISavedGameClient savedGameClient = PlayGamesPlatform.Instance.SavedGame;
            savedGameClient.Delete(game);
            input.value =  I2.Loc.ScriptLocalization.Get("was_deleted");
        }
        else {
            // handle error
            input.value =  I2.Loc.ScriptLocalization.Get("was_not_deleted");
        }
    } 
}
