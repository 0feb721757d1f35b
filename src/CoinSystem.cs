/*
 * Keeps the player's currency in a static bank and gathers a per-match prize apart from it, moving
 * the prize into the bank only through ReceivePrize. Init must run before the bank is read: it
 * loads both stored amounts from PlayerPrefs once, and Save writes them back. The setters on Bank,
 * SS and SE raise UpdateCoint, so listeners see every change made through them.
 */
using System;
using UnityEngine.Assertions;
using UnityEngine;
using Random = UnityEngine.Random;

public static class CoinSystem
{
    static Coin bank;
    static CoinF prize;
    [SerializeField] private static Boolean inited = false;

    public static event Action<Coin> UpdateCoint;

    public static Coin Bank
    {
        get { return bank; }
        set
        {
            bank = value;
            if (UpdateCoint != null) UpdateCoint(bank);
        }
    }

    public static int SS
    {
        get { return bank.SS; }
        set
        {
            bank.SS = value;
            if (UpdateCoint != null) UpdateCoint(bank);
        }
    }

    public static int SE
    {
        get { return bank.SE; }
        set
        {
            bank.SE = value;
            if (UpdateCoint != null) UpdateCoint(bank);
        }
    }

    public static CoinF Prize
    {
        get { return prize; }
        private set { prize = value; }
    }

    public static float Reward { get; set; }

    /// <summary>
    /// Assigns the field directly, so UpdateCoint listeners are not notified of this change.
    /// </summary>
    public static void Reset()
    {
        bank = new Coin();
    }

    [SerializeField] static float _bonusRatio = 1.0f;

    public static float BonusRatio
    {
        get { return _bonusRatio; }
        set { _bonusRatio = value; }
    }

    /// <summary>
    /// BonusRatio scales only this addition; for example ss 2 and se 0 at ratio 1.5 add 3 to the
    /// prize SS.
    /// </summary>
    public static void AddPrizeBonus(float ss, float se)
    {
        Prize += new CoinF(ss, se) * BonusRatio;
    }

    public static void AddPrize(float ss, float se)
    {
        Prize += new CoinF(ss, se);
    }

    /// <summary>
    /// Goes through the Bank setter so listeners fire once, then clears the prize and puts the
    /// ratio back to 1.
    /// </summary>
    public static void ReceivePrize()
    {
        Bank += (Coin)Prize;
        ResetPrize();
    }

    public static void ResetPrize()
    {
        prize = new CoinF();
        BonusRatio = 1.0f;
    }


    public static void Init()
    {
        if (!inited)
        {
            ResetPrize();

            if (PlayerPrefs.HasKey("bank_ss") && PlayerPrefs.HasKey("bank_se"))
            {
                bank = new Coin(PlayerPrefs.GetInt("bank_ss"), PlayerPrefs.GetInt("bank_se"));
            }
            else
                bank = new Coin();

            inited = true;
        }

    }

    public static void Save()
    {
        PlayerPrefs.SetInt("bank_ss", bank.SS);
        PlayerPrefs.SetInt("bank_se", bank.SE);
    }
}
