/// <summary>
/// Результат проверки навыка. The value is the index into a bonus table, Fail being 0.
/// </summary>
public enum Validate
{
    Fail,
    Normal,
    Good
}
