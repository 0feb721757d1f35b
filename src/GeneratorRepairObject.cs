using UnityEngine;

/// <summary>
/// Починка генератора выжившим.
/// </summary>
[RequireComponent(typeof(Generator))]
public class GeneratorRepairObject : ActivatableObject
{
    /// <summary>
    /// Бонус прогресса за проверку навыка, по индексу Validate; элемент Fail — потеря.
    /// </summary>
    public float[] Bonuses = { -5f, 2f, 4f };

    private Generator generator;

    private void Awake()
    {
        generator = GetComponent<Generator>();
    }

    public override bool CanActivate(User user)
    {
        return user is Survivor && generator.Progress < generator.FullProgress;
    }

    public override float Progress
    {
        get { return generator.Progress; }
        set { generator.Progress = value; }
    }

    public override float FullProgress { get { return generator.FullProgress; } }

    public override void EndActivate(User user)
    {
        generator.SendProgress();
    }

    public override void SkillCheck(Validate result)
    {
        Progress = Mathf.Max(0f, Progress + Bonuses[(int)result]);

        // A failed check shows the generator to the hunter.
        if (result == Validate.Fail)
        {
            if (PhotonNetwork.inRoom)
                generator.photonView.RPC("Fail", PhotonTargets.MasterClient);
            else
                generator.Fail();
        }
    }
}
