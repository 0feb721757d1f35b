using UnityEngine;

/// <summary>
/// Класс, хранящий перки и их активацию.
/// Техническое условие: Создать компонент, содержащий в себе массив способностей и реализующий их использование. Выбирать способность по нажатию соответствующей кнопки.
/// </summary>
public class PerkManager : MonoBehaviour
{
    /// <summary>
    /// Папка, где лежат перки.
    /// </summary>
    private const string PerkFolderPath = "Perks";

    /// <summary>
    /// Информация юзера.
    /// </summary>
    [SerializeField]
    private UserInfo userInfo;

    /// <summary>
    /// Массив всех перков.
    /// </summary>
    [SerializeField]
    private Perk[] perks;
    /// <summary>
    /// Массив кнопок перков.
    /// </summary>
    [SerializeField]
    private PerkButton[] PerkButtons;

    /// <summary>
    /// Собрать активные перки пользователя и назначить их кнопкам.
    /// </summary>
    void Awake()
    {
        // Two passes: count the non-null perks, then fill the array, so it has no null gaps.
        var activePerksCount = 0;
        foreach (var perk in userInfo.Person.perks.ActivePerks)
        {
            if (perk != null)
            {
                activePerksCount++;
            }
        }

        perks = new Perk[activePerksCount];

        activePerksCount = 0;
        foreach (var perk in userInfo.Person.perks.ActivePerks)
        {
            if (perk != null)
            {
                perks[activePerksCount] = perk;
                activePerksCount++;
            }
        }

        // Buttons beyond the perk count are hidden. Perks beyond the button count get no button
        // but are still updated.
        for (int i = 0; i < PerkButtons.Length; i++)
        {
            if (i < activePerksCount)
            {
                PerkButtons[i].Perk = perks[i];
            }
            else
            {
                PerkButtons[i].gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Инициализация перков.
    /// </summary>
    void Start()
    {
        // Start runs after every Awake, so the perks are initialized once the scene objects have
        // set themselves up.
        foreach (Perk perk in perks)
        {
            perk.Initialization();
        }
    }

    /// <summary>
    /// Обновить состояние перков.
    /// </summary>
    void Update()
    {
        // Perks are ScriptableObject assets, which Unity does not tick. They advance only through
        // this call.
        foreach (Perk perk in perks)
        {
            perk.Update();
        }
    }

    public void Activate(Perk perk)
    {
        // Perk.Activate ignores the call when the perk cannot be activated.
        perk.Activate();
    }
}
