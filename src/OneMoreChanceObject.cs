using UnityEngine;

/// <summary>
/// One more chance: a hanged survivor gets one skill check; Good or Normal frees him.
/// </summary>
[RequireComponent(typeof(Survivor))]
public class OneMoreChanceObject : ActivatableObject
{
    /// <summary>
    /// Доступен ли шанс.
    /// </summary>
    public static bool OneMoreChance;

    /// <summary>
    /// Пороги окна проверки навыка для этого шанса.
    /// </summary>
    public static float GoodArea, NormalArea;

    private Survivor survivor;

    private float goodThreshold, normalThreshold;

    private void Awake()
    {
        survivor = GetComponent<Survivor>();
    }

    public override bool CanActivate(User user)
    {
        return user == survivor && OneMoreChance && survivor.State == SurvivorState.Helpless;
    }

    public override float Progress { get { return 0f; } set { } }

    public override float FullProgress { get { return 0f; } }

    public override void BeginActivate(User user)
    {
        goodThreshold = SkillCheckWindow.GoodThreshold;
        normalThreshold = SkillCheckWindow.NormalThreshold;
        SkillCheckWindow.GoodThreshold = GoodArea;
        SkillCheckWindow.NormalThreshold = NormalArea;
        SkillCheckWindow window = Window.GetWindow<SkillCheckWindow>();
        window.SkillChecker = this;
        window.Show();
    }

    /// <summary>
    /// The check spends the chance until the perk sets it again, so the activation ends after it.
    /// </summary>
    public override void SkillCheck(Validate result)
    {
        OneMoreChance = false;
        SkillCheckWindow.GoodThreshold = goodThreshold;
        SkillCheckWindow.NormalThreshold = normalThreshold;
        if (result != Validate.Fail)
        {
            Gallows.GetNearGallows(transform.position).Help();
            survivor.State = SurvivorState.Wounded;
        }
    }
}
