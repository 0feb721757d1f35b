/*
 * Holds a Coin and writes its SS and SE parts into the two texts each time it is assigned; reading
 * it returns the stored value.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Показывает сумму монет SS и SE.
/// </summary>
public class CoinText : MonoBehaviour
{
    [SerializeField] private Text ssText = null;
    [SerializeField] private Text seText = null;

    private Coin coin;

    public Coin Coin
    {
        get { return coin; }
        set
        {
            coin = value;
            ssText.text = coin.SS.ToString();
            seText.text = coin.SE.ToString();
        }
    }
}
