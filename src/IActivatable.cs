/// <summary>
/// Объект, который игрок может активировать.
/// </summary>
public interface IActivatable
{
    /// <summary>
    /// Менеджер активируемых объектов, к которому относится объект.
    /// </summary>
    ActivatableManager Manager { get; }
}
