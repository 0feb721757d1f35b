using System;

/// <summary>
/// Набор перков персонажа.
/// </summary>
[Serializable]
public class PerkSet
{
    /// <summary>
    /// Перки, которые получают кнопки. Empty slots are null.
    /// </summary>
    public Perk[] ActivePerks;
}
