/// <summary>
/// Результат проверки навыка. Значение — индекс в таблице бонусов, у Fail это 0.
/// </summary>
public enum Validate
{
    Fail,
    Normal,
    Good
}
