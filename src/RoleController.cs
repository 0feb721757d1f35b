using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// Match rules: the generators still needed, and the end of the round that nothing else ends.
/// </summary>
public class RoleController : MonoBehaviour
{
    [SerializeField] private int generatorCount = 5;

    /// <summary>
    /// Сколько генераторов ещё нужно починить.
    /// </summary>
    public static int NeedGeneratorCount { get; private set; }

    public static event Action UpdateGeneratorCount;

    /// <summary>
    /// Победил ли игрок этого клиента.
    /// </summary>
    public static bool Win;

    private bool finished;

    private void Awake()
    {
        NeedGeneratorCount = generatorCount;
        Win = false;
        Generator.OnActivate += GeneratorActivated;
    }

    private void OnDestroy()
    {
        Generator.OnActivate -= GeneratorActivated;
    }

    private void GeneratorActivated(Generator generator)
    {
        if (NeedGeneratorCount > 0)
            NeedGeneratorCount--;
        if (NeedGeneratorCount == 0)
            DoorLever.CanOpen = true;
        if (UpdateGeneratorCount != null) UpdateGeneratorCount();
    }

    private void Update()
    {
        User mine = User.Mine;
        if (finished || mine == null)
            return;

        // A dead survivor loses; a hunter's round ends once no survivor is in play, won when none
        // escaped.
        if (mine is Survivor && (mine as Survivor).State == SurvivorState.Dead)
            Finish(false);
        else if (mine is Maniac)
        {
            var survivors = User.All.OfType<Survivor>().ToList();
            if (survivors.Count > 0 && survivors.All(s => s.State == SurvivorState.Dead || s.State == SurvivorState.Free || s.State == SurvivorState.Disconnect))
                Finish(survivors.All(s => s.State != SurvivorState.Free));
        }
    }

    private void Finish(bool win)
    {
        finished = true;
        Win = win;
        PhotonLoader.LoadLevelPhoton("Final");
    }
}
