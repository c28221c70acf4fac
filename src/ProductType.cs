/// <summary>
/// Six coin pack products, numbered implicitly in order from 0 to 5.
/// </summary>
public enum ProductType
{
    COIN_PACK_1,
    COIN_PACK_2,
    COIN_PACK_3,
    COIN_PACK_4,
    COIN_PACK_5,
    COIN_PACK_6,
}
