/// <summary>
/// Holds achievement identifier strings as compile-time constants, looked up by field name.
/// </summary>
public static class GPGSIds
{
    public const string achievement_buy_5_cars = "ACHIEVEMENT_ID_PLACEHOLDER";
}
