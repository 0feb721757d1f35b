/// <summary>
/// Окно подключения к игре. Adds nothing of its own; all behaviour comes from Window.
/// </summary>
public class ClientWindow : Window
{
}
