/*
 * Main menu window that moves the camera to position 2 each time it is enabled. Survival and
 * Hunting open PersonWindow with ManiacMod off or on and then hide this window, while Exit quits
 * the application.
 */
using UnityEngine;
using UnityEngine.UI;


public class MainWindow : Window
{

    #region VARIABLE
    //Кнопки
    public Button SurvivalButton;
    public Button HuntingButton;
    public Button SettingButton;
    public Button ExitButton;
    #endregion

    #region LINK
    //Ссылка на камеру для ее перемещения

    [SerializeField] private CameraMoving cameraMoving;

    //Ссылки на другие окна
    public ClientWindow clientWindow;
    #endregion

    private void OnEnable()
    {
        cameraMoving.SetPosition(2);
    }

    public void Survival()
    {
        //Обнуляем PersonWindow
        GetWindow<PersonWindow>().ManiacMod = false;
        Show<PersonWindow>();
        Hide();
    }

    public void Hunting()
    {
        // The flag is set before Show<PersonWindow>() so it is already in place when that window
        // is shown.
        GetWindow<PersonWindow>().ManiacMod = true;
        Show<PersonWindow>();
        Hide();
    }
    public void Setting()
    {}

    public void Exit()
    {
        Application.Quit();
    }
}
