using System.Collections.Generic;
using System.Globalization;

/// <summary>
/// Переводчик текстов интерфейса на язык игрока.
/// </summary>
public static class Translator
{
    /// <summary>
    /// Язык игрока (two-letter code), the system's by default.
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
                { "Play", "Играть" },
                { "Back", "Назад" }
            }
        }
    };

    /// <summary>
    /// Перевести текст; a text the table lacks is given back as it is.
    /// </summary>
    public static string Translate(string text)
    {
        string result;
        if (table.ContainsKey(Language) && table[Language].TryGetValue(text, out result))
            return result;
        return text;
    }
}
