/*
 * Shared Play Games enums for leaderboard start, time span and collection, video quality, capture
 * mode and overlay state, plus a delegate that hands over an invitation with an auto-accept flag.
 */
using GooglePlayGames.BasicApi.Events;
using GooglePlayGames.BasicApi.Multiplayer;
using GooglePlayGames.BasicApi.Nearby;
using GooglePlayGames.BasicApi.SavedGame;
using GooglePlayGames.BasicApi.Video;
using UnityEngine;

namespace GooglePlayGames.BasicApi
{
    public delegate void InvitationReceivedDelegate(Invitation invitation, bool shouldAutoAccept);

    public enum LeaderboardStart
    {
        TopScores = 1,
        PlayerCentered = 2
    }

    public enum LeaderboardTimeSpan
    {
        Daily = 1,
        Weekly = 2,
        AllTime = 3
    }

    public enum LeaderboardCollection
    {
        Public = 1,
        Social = 2
    }

    public enum VideoQualityLevel
    {
        /// <summary>
        /// Unknown is -1, so SD through FullHD number 0 to 3.
        /// </summary>
        Unknown = -1,
        SD,
        HD,
        XHD,
        FullHD
    }

    public enum VideoCaptureMode
    {
        Unknown = -1,
        File = 0,
        Stream
    }

    public enum VideoCaptureOverlayState
    {
        Unknown = -1,
        /// <summary>
        /// Shown starts at 1, making Started 2, Stopped 3 and Dismissed 4; no state has the value
        /// 0.
        /// </summary>
        Shown = 1,
        Started,
        Stopped,
        Dismissed
    }
}
