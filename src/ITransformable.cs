using UnityEngine;

/// <summary>
/// Объект, имеющий положение в сцене.
/// </summary>
public interface ITransformable
{
    Transform transform { get; }
}
