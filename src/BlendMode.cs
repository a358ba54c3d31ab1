/// <summary>
/// Six blend modes, Copy through Blend, numbered 0 to 5 by default.
/// </summary>
public enum BlendMode
{
    Copy,
    Multiply,
    MultiplyDouble,
    Add,
    AddSmoooth,
    Blend
}
