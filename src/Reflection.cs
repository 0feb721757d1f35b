/// <summary> Класс рефлексии </summary>
public class Reflection
{
    /// <summary> Получить делегат метода </summary>
    public static System.Action GetMetodAction(object Object, string MetodName)
    {
        // The method is looked up by name each time the delegate runs, not when it is created.
        return delegate ()
        {
            Object.GetType().GetMethod(MetodName).Invoke(Object, null);
        };
    }

    /// <summary> Вызов метода с параметрами </summary>
    public static void InvokeMetod(object Object, string MetodName, params object[] Params)
    {
        // The lookup uses the runtime type, so methods declared on a subclass are found.
        Object.GetType().GetMethod(MetodName).Invoke(Object, Params);
    }
}
