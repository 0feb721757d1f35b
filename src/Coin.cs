/// <summary>
/// Сумма монет двух видов: SS и SE.
/// </summary>
public struct Coin
{
    public int SS;
    public int SE;

    public Coin(int ss, int se)
    {
        SS = ss;
        SE = se;
    }

    public static Coin operator +(Coin a, Coin b)
    {
        return new Coin(a.SS + b.SS, a.SE + b.SE);
    }
}
