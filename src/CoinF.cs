using UnityEngine;

/// <summary>
/// Дробная сумма монет, в которой копится приз за матч.
/// </summary>
public struct CoinF
{
    public float SS;
    public float SE;

    public CoinF(float ss, float se)
    {
        SS = ss;
        SE = se;
    }

    public static CoinF operator +(CoinF a, CoinF b)
    {
        return new CoinF(a.SS + b.SS, a.SE + b.SE);
    }

    public static CoinF operator *(CoinF a, float ratio)
    {
        return new CoinF(a.SS * ratio, a.SE * ratio);
    }

    /// <summary>
    /// Rounds each part up, as the results screen shows the prize: 12.1 SS gives 13.
    /// </summary>
    public static explicit operator Coin(CoinF a)
    {
        return new Coin(Mathf.CeilToInt(a.SS), Mathf.CeilToInt(a.SE));
    }
}
