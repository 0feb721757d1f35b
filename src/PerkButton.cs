using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Кнопка перка: показывает, готов ли её перк, и его кулдаун; нажатие активирует перк.
/// </summary>
[RequireComponent(typeof(Image), typeof(Button))]
public class PerkButton : MonoBehaviour
{
    /// <summary>
    /// Заполнение кулдауна.
    /// </summary>
    [SerializeField] private Image cooldownImage = null;

    public Perk Perk { get; set; }

    private Image image;

    private void Awake()
    {
        image = GetComponent<Image>();
        GetComponent<Button>().onClick.AddListener(Press);
    }

    private void Update()
    {
        image.sprite = Perk.CanActivate ? Perk.SpriteAvailable : Perk.SpriteNotAvailable;
        cooldownImage.fillAmount = 1 - Mathf.Clamp01(Perk.ActiveCooldownPercent);
    }

    private void Press()
    {
        FindObjectOfType<PerkManager>().Activate(Perk);
    }
}
