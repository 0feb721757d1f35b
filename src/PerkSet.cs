using System;

/// <summary>
/// Набор перков персонажа.
/// </summary>
[Serializable]
public class PerkSet
{
    /// <summary>
    /// Перки, которые получают кнопки. Пустые слоты — null.
    /// </summary>
    public Perk[] ActivePerks;
}
