/*
 * Whether a listener is required; DONT_REQUIRE_LISTENER is 0 and REQUIRE_LISTENER is 1.
 */
using GooglePlayGames.OurUtils;
using UnityEngine;

public enum MessengerMode
{
    DONT_REQUIRE_LISTENER,
    REQUIRE_LISTENER
}
