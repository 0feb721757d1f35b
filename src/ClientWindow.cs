/// <summary>
/// Окно подключения к игре. Своего ничего не добавляет; всё поведение — из Window.
/// </summary>
public class ClientWindow : Window
{
}
