// Stand-in for Google Play Games (sign-in side): PlayGamesPlatform becomes Social's active platform
// and signs in synchronously; no network. Also the BasicApi status and config types it names.
using System;
using GooglePlayGames.BasicApi.SavedGame;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform
    {
        // Stand-in state, for tests.
        /// <summary>Whether the next sign-ins answer success (true by default).</summary>
        public static bool signInSucceeds = true;
        /// <summary>How many times Authenticate was called.</summary>
        public static int signInAttempts;

        static PlayGamesPlatform instance;

        readonly PlayGamesLocalUser user;
        readonly ISavedGameClient savedGame;

        PlayGamesPlatform()
        {
            user = new PlayGamesLocalUser();
            savedGame = new InMemorySavedGameClient();
        }

        public static PlayGamesPlatform Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new PlayGamesPlatform();
                }
                return instance;
            }
        }

        /// <summary>Makes Play Games the platform behind UnityEngine.Social.</summary>
        public static PlayGamesPlatform Activate()
        {
            UnityEngine.Social.Active = Instance;
            return Instance;
        }

        /// <summary>
        /// Stand-in only: sign-in succeeds again, the attempt count clears, and the in-memory saves
        /// are emptied.
        /// </summary>
        public static void Reset()
        {
            signInSucceeds = true;
            signInAttempts = 0;
            InMemorySavedGameClient.Reset();
        }

        public ILocalUser localUser
        {
            get { return user; }
        }

        public ISavedGameClient SavedGame
        {
            get { return savedGame; }
        }
    }

    /// <summary>A player's public profile (bare: the project's Multiplayer.Player derives from it).</summary>
    public class PlayGamesUserProfile
    {
        public PlayGamesUserProfile(string displayName, string playerId, string avatarUrl)
        {
        }
    }

    /// <summary>The signed-in player; Authenticate answers at once, per PlayGamesPlatform.signInSucceeds.</summary>
    public class PlayGamesLocalUser : ILocalUser
    {
        public void Authenticate(Action<bool> callback)
        {
            PlayGamesPlatform.signInAttempts++;
            bool success = PlayGamesPlatform.signInSucceeds;
            if (callback != null)
            {
                callback(success);
            }
        }
    }
}

namespace GooglePlayGames.BasicApi
{
    /// <summary>Outcome of a request: success values are positive, failures negative.</summary>
    public enum ResponseStatus
    {
        Success = 1,
        SuccessWithStale = 2,
        LicenseCheckFailed = -1,
        InternalError = -2,
        NotAuthorized = -3,
        VersionUpdateRequired = -4,
        Timeout = -5
    }

    /// <summary>Bare: named by IClientImpl's GetPlayerStats, no values used.</summary>
    public enum CommonStatusCodes
    {
    }

    /// <summary>Bare: named by IClientImpl and the Stats bindings.</summary>
    public class PlayerStats
    {
    }

    /// <summary>Bare: named by IClientImpl.</summary>
    public class PlayGamesClientConfiguration
    {
    }
}
