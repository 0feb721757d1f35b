/// <summary>
/// Survivor state. The order matters: Maniac counts every state before Dead as hittable.
/// </summary>
public enum SurvivorState
{
    Disconnect,
    Healthy,
    Wounded,
    Сreepy,
    Helpless,
    Dead,
    Free
}
