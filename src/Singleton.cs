using System;
using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// Обертка для одиночного объекта, безопасно к перезагрузкам сцены и запускам. 
/// Если с переменной <see cref="DontDestroy"/> false, то объект могут уничтожить за границы сцены.
/// Пример класса: 
/// <code>[RequireComponent(typeof(NetworkIdentity))] 
/// public sealed class NetworkSingleton : Singleton&lt;NetworkSingleton&gt; { }</code>
/// </summary>
/// <typeparam name="T"> Класс синглтона </typeparam>
public abstract class Singleton<T> : MonoBehaviour where T : Singleton<T>
{
    /// <summary> Ссылка на синглтон </summary>
    private static T _instance;

    /// <summary> Требуется ли сохранить синглтон при переходе на другую сцену </summary>
    protected virtual bool DontDestroy => true;

    /// <summary> Возвращает ссылку на синглтон, если синглтон не существует, пытается его найти на сцене</summary>
    public static T Instance
    {
        get
        {
            // Unity's null check also matches a destroyed instance, so a destroyed singleton is
            // looked up or created again.
            if (_instance == null)
            {
                //Иначе ищем
                _instance = FindObjectOfType<T>();

                //Если не нашли - создаем сами
                if (_instance == null)
                {
                    // A created object is named after the full type name of T.
                    _instance = new GameObject(typeof(T).ToString()).AddComponent<T>();
                }

                // Unity keeps the component's whole GameObject across scene loads.
                if (_instance.DontDestroy)
                {
                    DontDestroyOnLoad(_instance);
                }
            }

            return _instance;
        }
    }

    /// <summary> Завершение инициализации синглтона наследником </summary>
    protected virtual void Awake()
    {
        // If Instance already found or created this object, _instance equals this and nothing
        // changes here.
        if (_instance == null)
        {
            _instance = GetComponent<T>();
            if (_instance.DontDestroy)
            {
                DontDestroyOnLoad(_instance);
            }
        }
        else if (_instance != this) //Найдено несколько синглтонов
        {
            // Only the duplicate component is destroyed; its GameObject stays.
            Destroy(this);
        }
    }

    /// <summary>
    /// Clearing lets the next Instance access find or create a fresh one.
    /// </summary>
    protected virtual void OnDestroy()
    {
        //Удаление синглтона
        if (_instance == this)
        {
            _instance = null;
        }
    }
}

/// <summary>
/// Синглтон без привязки к классу, только сам знает, что он единственный
/// </summary>
public abstract class Singleton : MonoBehaviour
{
    /// <summary>
    /// Keyed by runtime type, so each subclass keeps its own single instance, across scene loads
    /// until OnDestroy removes it.
    /// </summary>
    private static Dictionary<Type, Singleton> dictionary = new Dictionary<Type, Singleton>();

    protected virtual void Awake()
    {
        if (!dictionary.ContainsKey(GetType()))
        {
            dictionary.Add(GetType(), this);
        }
        else if (dictionary[GetType()] != this)
        {
            // The first registered instance stays; later ones remove themselves.
            Destroy(this);
        }
    }

    protected virtual void OnDestroy()
    {
        //Удаление синглтона
        if (dictionary[GetType()] == this)
        {
            dictionary.Remove(GetType());
        }
    }
}
