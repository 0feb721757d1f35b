using System.Collections.Generic;
using System.Globalization;

/// <summary>
/// Переводчик текстов интерфейса на язык игрока.
/// </summary>
public static class Translator
{
    /// <summary>
    /// Язык игрока (двухбуквенный код), по умолчанию системный.
    /// </summary>
    public static string Language = CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;

    private static Dictionary<string, Dictionary<string, string>> table = new Dictionary<string, Dictionary<string, string>>
    {
        { "ru", new Dictionary<string, string>
            {
                { "Victory!", "Победа!" },
                { "Defeat!", "Поражение!" },
                { "You escaped!", "Вы сбежали!" },
                { "You are dead!", "Вы погибли!" },
                { "Play", "Играть" }
            }
        }
    };

    /// <summary>
    /// Перевести текст; текст, которого нет в таблице, возвращается как есть.
    /// </summary>
    public static string Translate(string text)
    {
        string result;
        if (table.ContainsKey(Language) && table[Language].TryGetValue(text, out result))
            return result;
        return text;
    }
}
