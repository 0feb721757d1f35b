/*
 * Static helpers. Four GetNearest overloads run the same linear search over ITransformable items,
 * Components, GameObjects and plain positions. Each search takes the first element as the current
 * best, measures every later element's distance to the target, and replaces the best only on a
 * strictly smaller distance, so ties keep the earlier element. GetForceComponent is an extension
 * method that returns an existing component or adds one.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;


/// <summary>
/// Набор полезных функций Unity 3D
/// </summary>
public static class UnityUtility
{
    /// <summary>
    /// Получение ближайшего ко объекта из списка
    /// </summary>
    public static T GetNearest<T>(Vector3 targetPosition, IList<T> objectList) where T : class, ITransformable
    {
        // An empty list gives null, and a null list throws when Count is read.
        if (objectList.Count == 0)
            return null;

        T ClosestObject = objectList[0];

        float minimumDistance = Vector3.Distance(ClosestObject.transform.position, targetPosition);

        float currentDistance;

        // The loop starts at 1 because element 0 sets the first minimum. For example, with items
        // at distances 5, 3 and 3 the item at index 1 is returned, since the later 3 is not
        // strictly smaller.
        for (int i = 1; i < objectList.Count; i++)
        {
            currentDistance = Vector3.Distance(objectList[i].transform.position,
                targetPosition);

            if (currentDistance < minimumDistance)
            {
                minimumDistance = currentDistance;
                ClosestObject = objectList[i];
            }
        }

        return ClosestObject;
    }

    /// <summary>
    /// Same search over Component positions. Because IList&lt;T&gt; is invariant, a
    /// List&lt;Transform&gt; cannot be passed here.
    /// </summary>
    public static Component GetNearest(Vector3 targetPosition, IList<Component> objectList)
    {
        if (objectList.Count == 0)
            return null;

        Component ClosestObject = objectList[0];

        float minimumDistance = Vector3.Distance(ClosestObject.transform.position, targetPosition);

        float currentDistance;

        for (int i = 1; i < objectList.Count; i++)
        {
            currentDistance = Vector3.Distance(objectList[i].transform.position,
                targetPosition);

            if (currentDistance < minimumDistance)
            {
                minimumDistance = currentDistance;
                ClosestObject = objectList[i];
            }
        }

        return ClosestObject;
    }

    /// <summary>
    /// Same search over the transforms of GameObjects.
    /// </summary>
    public static GameObject GetNearest(Vector3 targetPosition, IList<GameObject> objectList)
    {
        if (objectList.Count == 0)
            return null;

        GameObject ClosestObject = objectList[0];

        float minimumDistance = Vector3.Distance(ClosestObject.transform.position, targetPosition);

        float currentDistance;

        for (int i = 1; i < objectList.Count; i++)
        {
            currentDistance = Vector3.Distance(objectList[i].transform.position,
                targetPosition);

            if (currentDistance < minimumDistance)
            {
                minimumDistance = currentDistance;
                ClosestObject = objectList[i];
            }
        }

        return ClosestObject;
    }

    public static Vector3 GetNearest(Vector3 targetPosition, IList<Vector3> objectList)
    {
        // Vector3 cannot be null, so an empty list returns positiveInfinity as the no-result
        // value.
        if (objectList.Count == 0)
        { return Vector3.positiveInfinity; }

        Vector3 ClosestObject = objectList[0];

        float minimumDistance = Vector3.Distance(ClosestObject, targetPosition);

        float currentDistance;

        for (int i = 1; i < objectList.Count; i++)
        {
            currentDistance = Vector3.Distance(objectList[i], targetPosition);

            if (currentDistance < minimumDistance)
            {
                minimumDistance = currentDistance;
                ClosestObject = objectList[i];
            }
        }

        return ClosestObject;
    }

    /// <summary>
	///   <para>Return the component of type T if the game object has one attached, otherwise add it and return the new one.</para>
	/// </summary>
	public static T GetForceComponent<T>(this Component component) where T : Component
    {
        // Used as component.GetForceComponent<T>(). T is added to the same GameObject only when
        // GetComponent finds none.
        T response = component.GetComponent<T>();
        if (response == null)
        {
            response = component.gameObject.AddComponent<T>();
        }

        return response;
    }
}
