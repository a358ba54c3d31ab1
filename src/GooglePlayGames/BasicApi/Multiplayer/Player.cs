/*
 * A multiplayer player is a user profile with no extra state, built only inside its assembly.
 */
namespace GooglePlayGames.BasicApi.Multiplayer
{
    public class Player : PlayGamesUserProfile
    {
        /// <summary>
        /// Passes the display name, id and avatar URL straight to the base profile.
        /// </summary>
        internal Player(string displayName, string playerId, string avatarUrl)
            : base(displayName, playerId, avatarUrl)
        {
        }
    }
}
