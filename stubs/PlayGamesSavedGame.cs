// Stand-in for Google Play Games saved games (cloud saves): saves live in memory, keyed by filename;
// every callback is answered synchronously.
using System;
using System.Collections.Generic;

namespace GooglePlayGames.BasicApi.SavedGame
{
    /// <summary>Success is 1; failures are negative.</summary>
    public enum SavedGameRequestStatus
    {
        Success = 1,
        TimeoutError = -1,
        InternalError = -2,
        AuthenticationError = -3,
        BadInputError = -4
    }

    public enum ConflictResolutionStrategy
    {
        UseLongestPlaytime,
        UseOriginal,
        UseUnmerged
    }

    public interface ISavedGameMetadata
    {
        string Filename { get; }
        TimeSpan TotalTimePlayed { get; }
    }

    /// <summary>Changes to a save's metadata made with a commit.</summary>
    public class SavedGameMetadataUpdate
    {
        bool playedTimeUpdated;
        TimeSpan updatedPlayedTime;

        public bool IsPlayedTimeUpdated
        {
            get { return playedTimeUpdated; }
        }

        public TimeSpan UpdatedPlayedTime
        {
            get { return updatedPlayedTime; }
        }

        public class Builder
        {
            bool playedTimeUpdated;
            TimeSpan playedTime;

            public Builder WithUpdatedPlayedTime(TimeSpan newPlayedTime)
            {
                playedTimeUpdated = true;
                playedTime = newPlayedTime;
                return this;
            }

            public SavedGameMetadataUpdate Build()
            {
                SavedGameMetadataUpdate update = new SavedGameMetadataUpdate();
                update.playedTimeUpdated = playedTimeUpdated;
                update.updatedPlayedTime = playedTime;
                return update;
            }
        }
    }

    public interface ISavedGameClient
    {
        // source is the project's GooglePlayGames.BasicApi.DataSource (declared in src, which the
        // stand-ins cannot see), passed boxed as an Enum.
        void OpenWithAutomaticConflictResolution(string filename, Enum source,
            ConflictResolutionStrategy resolutionStrategy,
            Action<SavedGameRequestStatus, ISavedGameMetadata> callback);

        void ReadBinaryData(ISavedGameMetadata metadata,
            Action<SavedGameRequestStatus, byte[]> completedCallback);

        void CommitUpdate(ISavedGameMetadata metadata, SavedGameMetadataUpdate updateForMetadata,
            byte[] updatedBinaryData, Action<SavedGameRequestStatus, ISavedGameMetadata> callback);

        void Delete(ISavedGameMetadata metadata);
    }

    /// <summary>Metadata of one save as handed to callbacks.</summary>
    public class InMemorySavedGameMetadata : ISavedGameMetadata
    {
        public InMemorySavedGameMetadata(string filename, TimeSpan totalTimePlayed)
        {
            Filename = filename;
            TotalTimePlayed = totalTimePlayed;
        }

        public string Filename { get; private set; }
        public TimeSpan TotalTimePlayed { get; private set; }
    }

    /// <summary>The saved-game client behind PlayGamesPlatform.SavedGame.</summary>
    public class InMemorySavedGameClient : ISavedGameClient
    {
        class Save
        {
            public byte[] data;
            public TimeSpan played;
        }

        static readonly Dictionary<string, Save> saves = new Dictionary<string, Save>();

        // Stand-in state, for tests.
        /// <summary>The next this-many opens answer TimeoutError with null metadata.</summary>
        public static int failOpens;
        /// <summary>How many times OpenWithAutomaticConflictResolution was called.</summary>
        public static int openCalls;

        /// <summary>Stand-in only: removes every save and clears the hooks.</summary>
        public static void Reset()
        {
            saves.Clear();
            failOpens = 0;
            openCalls = 0;
        }

        /// <summary>Stand-in only: stores a save (a copy of data) as if it were in the cloud.</summary>
        public static void Put(string filename, byte[] data, TimeSpan played)
        {
            Save save = new Save();
            save.data = Copy(data);
            save.played = played;
            saves[filename] = save;
        }

        /// <summary>Stand-in only: whether a save of that name exists.</summary>
        public static bool Exists(string filename)
        {
            return filename != null && saves.ContainsKey(filename);
        }

        /// <summary>Stand-in only: a copy of the save's bytes, or null when it does not exist.</summary>
        public static byte[] GetData(string filename)
        {
            return Exists(filename) ? Copy(saves[filename].data) : null;
        }

        /// <summary>Stand-in only: the save's played time, or zero when it does not exist.</summary>
        public static TimeSpan GetPlayedTime(string filename)
        {
            return Exists(filename) ? saves[filename].played : TimeSpan.Zero;
        }

        public void OpenWithAutomaticConflictResolution(string filename, Enum source,
            ConflictResolutionStrategy resolutionStrategy,
            Action<SavedGameRequestStatus, ISavedGameMetadata> callback)
        {
            openCalls++;
            if (failOpens > 0)
            {
                failOpens--;
                callback(SavedGameRequestStatus.TimeoutError, null);
                return;
            }
            if (filename == null)
            {
                callback(SavedGameRequestStatus.BadInputError, null);
                return;
            }
            if (!saves.ContainsKey(filename))
            {
                Put(filename, new byte[0], TimeSpan.Zero);
            }
            callback(SavedGameRequestStatus.Success,
                new InMemorySavedGameMetadata(filename, saves[filename].played));
        }

        public void ReadBinaryData(ISavedGameMetadata metadata,
            Action<SavedGameRequestStatus, byte[]> completedCallback)
        {
            if (metadata == null || !Exists(metadata.Filename))
            {
                completedCallback(SavedGameRequestStatus.BadInputError, null);
                return;
            }
            completedCallback(SavedGameRequestStatus.Success, GetData(metadata.Filename));
        }

        public void CommitUpdate(ISavedGameMetadata metadata, SavedGameMetadataUpdate updateForMetadata,
            byte[] updatedBinaryData, Action<SavedGameRequestStatus, ISavedGameMetadata> callback)
        {
            if (metadata == null || metadata.Filename == null || updatedBinaryData == null)
            {
                callback(SavedGameRequestStatus.BadInputError, null);
                return;
            }
            TimeSpan played = GetPlayedTime(metadata.Filename);
            if (updateForMetadata != null && updateForMetadata.IsPlayedTimeUpdated)
            {
                played = updateForMetadata.UpdatedPlayedTime;
            }
            Put(metadata.Filename, updatedBinaryData, played);
            callback(SavedGameRequestStatus.Success,
                new InMemorySavedGameMetadata(metadata.Filename, played));
        }

        public void Delete(ISavedGameMetadata metadata)
        {
            if (metadata != null && metadata.Filename != null)
            {
                saves.Remove(metadata.Filename);
            }
        }

        static byte[] Copy(byte[] data)
        {
            if (data == null)
            {
                return new byte[0];
            }
            return (byte[])data.Clone();
        }
    }
}
