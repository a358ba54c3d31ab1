/*
 * Two values, Day as 0 and Night as 1.
 */
using UnityEngine;

public enum TimeOfDay
{
    Day,
    Night
}
