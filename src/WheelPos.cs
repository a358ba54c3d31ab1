/// <summary>
/// Identifies one of four wheels, the front pair first and left before right.
/// </summary>
public enum WheelPos
{
    FRONT_LEFT,
    FRONT_RIGHT,
    REAR_LEFT,
    REAR_RIGHT
}
