using UnityEngine;

/// <summary>
/// Модель персонажа в окне выбора с его описанием. Init пока ничего не готовит; окно вызывает его
/// у каждой модели.
/// </summary>
public class PersonInfoComponent : MonoBehaviour
{
    public PersonInfo data;

    public void Init()
    {
    }
}
