using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Показывает иконки перков выбранного персонажа.
/// </summary>
public class PerkUpgrader : MonoBehaviour
{
    [SerializeField] private Image[] icons = null;

    private PerkSet perks;

    /// <summary>
    /// Icons without a perk are hidden.
    /// </summary>
    public PerkSet Perks
    {
        get { return perks; }
        set
        {
            perks = value;
            for (int i = 0; i < icons.Length; i++)
            {
                Perk perk = i < perks.ActivePerks.Length ? perks.ActivePerks[i] : null;
                icons[i].gameObject.SetActive(perk != null);
                if (perk != null)
                    icons[i].sprite = perk.SpriteAvailable;
            }
        }
    }
}
