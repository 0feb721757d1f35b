using UnityEngine;

/// <summary>
/// Ещё один шанс: a hanged survivor gets one skill check; Good or Normal frees him.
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

    private bool checkDone;

    private float goodThreshold, normalThreshold;

    private void Awake()
    {
        survivor = GetComponent<Survivor>();
    }

    public override bool CanActivate(User user)
    {
        return user == survivor && OneMoreChance && !checkDone && survivor.State == SurvivorState.Helpless;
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

    public override void EndActivate(User user)
    {
        checkDone = false;
    }

    /// <summary>
    /// The activation ends after this one check.
    /// </summary>
    public override void SkillCheck(Validate result)
    {
        checkDone = true;
        SkillCheckWindow.GoodThreshold = goodThreshold;
        SkillCheckWindow.NormalThreshold = normalThreshold;
        if (result != Validate.Fail)
        {
            Gallows.GetNearGallows(transform.position).Help();
            survivor.State = SurvivorState.Wounded;
        }
    }
}
