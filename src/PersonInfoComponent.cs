using UnityEngine;

/// <summary>
/// Модель персонажа в окне выбора с его описанием. Init prepares nothing yet; the window calls it
/// for every model.
/// </summary>
public class PersonInfoComponent : MonoBehaviour
{
    public PersonInfo data;

    public void Init()
    {
    }
}
