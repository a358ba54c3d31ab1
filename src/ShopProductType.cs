/// <summary>
/// Shop product kinds: slowmotion, nitro and freeride, numbered 0 to 2.
/// </summary>
public enum ShopProductType
{
    slowmotion,
    nitro,
    freeride
}
