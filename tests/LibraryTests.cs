/*
 * Checks the shared library code: ClientInfo's rating defaults, GetForceComponent, the
 * ScriptableObject asset helpers, Reflection's method calls, every GetNearest overload and the
 * duplicate rule of Singleton, PhotonLoader and SingletonScriptableObject. Each test begins with
 * Host.Reset so singletons and scenes from earlier tests do not carry over. Destroyed objects are
 * checked with Unity's overloaded ==, which reports them as null, and a Host.Frames(1) follows
 * each Destroy before the next check.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LibraryTests
{
    /// <summary>
    /// A bare Singleton subclass, so the duplicate rule is checked on the base type without
    /// PhotonLoader's own code.
    /// </summary>
    class Solo : Singleton { }

    /// <summary>
    /// Has no asset under Data, so GetAssets finds none of it and Instance can come only from
    /// CreateInstance.
    /// </summary>
    class Probe : SingletonScriptableObject<Probe> { }

    static GameObject At(float x, float y)
    {
        GameObject g = new GameObject();
        g.SetActive(false);
        g.transform.position = new Vector3(x, y, 0f);
        return g;
    }

    /// <summary>Both ratings start at 100 on the first run; stored ones are kept after.</summary>
    [Fact]
    public void RatingsStartAt100ThenKeepStoredOnes()
    {
        Host.Reset();
        ClientInfo first = new ClientInfo();
        Assert.Equal(100, first.ManiacRating);
        Assert.Equal(100, first.SurvivarRating);
        // A ClientInfo reads these keys when it is constructed, so only the instance made
        // afterwards sees 140 and 90.
        PlayerPrefs.SetInt("ManiacRating", 140);
        PlayerPrefs.SetInt("SurvivarRating", 90);
        ClientInfo later = new ClientInfo();
        Assert.Equal(140, later.ManiacRating);
        Assert.Equal(90, later.SurvivarRating);
    }

    /// <summary>The loader stays one across scenes; GetForceComponent, the asset helpers and Reflection serve callers.</summary>
    [Fact]
    public void UtilitiesServeTheirCallers()
    {
        Host.Reset();
        Host.Load("Main");
        PhotonLoader loader = PhotonLoader.Instance;
        Host.Load("Main");
        Assert.Same(loader, Object.FindObjectsOfType<PhotonLoader>().Single());
        Light light = loader.GetForceComponent<Light>();
        Assert.Same(light, loader.GetForceComponent<Light>());
        Assert.Same(Scenes.UserInfo, ScriptableObjectUtility.GetAsset<UserInfo>("Data"));
        UserInfo made = ScriptableObjectUtility.CreateAsset<UserInfo>();
        Assert.Contains(made, ScriptableObjectUtility.GetAssets<UserInfo>("Data"));
        // GetAssets lists what CreateAsset made; a type with nothing under Data gives an empty
        // result, not null.
        Assert.Empty(ScriptableObjectUtility.GetAssets<Probe>("Data"));
        Probe probe = ScriptableObject.CreateInstance<Probe>();
        Assert.Same(probe, Probe.Instance);
        Object.Destroy(probe);
        Host.Frames(1);
        // Once the old instance is destroyed and a frame has passed, the next created instance
        // becomes Instance.
        Probe next = ScriptableObject.CreateInstance<Probe>();
        Assert.Same(next, Probe.Instance);
        // Methods are called by name: Survival opens the person window, and its Back returns to
        // the menu.
        Reflection.InvokeMetod(Scenes.Menu, "Survival");
        PersonWindow persons = Window.GetWindow<PersonWindow>();
        Assert.True(persons.gameObject.activeSelf);
        Reflection.GetMetodAction(persons, "Back")();
        Assert.True(Scenes.Menu.gameObject.activeSelf && !persons.gameObject.activeSelf);
    }

    /// <summary>GetNearest of every kind keeps the earliest of equally close entries; an empty list gives null or positiveInfinity.</summary>
    [Fact]
    public void GetNearestKeepsTheEarliestOfEquallyClose()
    {
        Host.Reset();
        // Distances from the origin: (3,4) and (0,5) are both 5, (1,0) and (-1,0) both 1, so the
        // first two entries give index 0 and the full arrays give index 2 in every overload.
        GameObject[] objects = { At(3, 4), At(0, 5), At(1, 0), At(-1, 0) };
        Component[] parts = objects.Select(g => (Component)g.transform).ToArray();
        Gallows[] gallows = objects.Select(g => g.AddComponent<Gallows>()).ToArray();
        Vector3[] points = objects.Select(g => g.transform.position).ToArray();
        Assert.Same(objects[0], UnityUtility.GetNearest(Vector3.zero, objects.Take(2).ToArray()));
        Assert.Same(objects[2], UnityUtility.GetNearest(Vector3.zero, objects));
        Assert.Same(parts[2], UnityUtility.GetNearest(Vector3.zero, parts));
        Assert.Same(gallows[2], UnityUtility.GetNearest<Gallows>(Vector3.zero, gallows));
        Assert.Equal(points[2], UnityUtility.GetNearest(Vector3.zero, points));
        // Empty input gives null for the reference overloads and Vector3.positiveInfinity for
        // points.
        Assert.Null(UnityUtility.GetNearest(Vector3.zero, new GameObject[0]));
        Assert.Null(UnityUtility.GetNearest(Vector3.zero, new Component[0]));
        Assert.Null(UnityUtility.GetNearest<Gallows>(Vector3.zero, new Gallows[0]));
        Assert.Equal(Vector3.positiveInfinity, UnityUtility.GetNearest(Vector3.zero, new Vector3[0]));
    }

    /// <summary>A second singleton loses only its component; once the first is gone a fresh one takes over.</summary>
    [Fact]
    public void SingletonsDropDuplicatesAndRenew()
    {
        Host.Reset();
        Host.Load("Main");
        PhotonLoader first = PhotonLoader.Instance;
        GameObject holder = new GameObject("Second");
        PhotonLoader second = holder.AddComponent<PhotonLoader>();
        Host.Frames(1);
        // The duplicate loses only its component; the GameObject holding it survives.
        Assert.True(second == null && holder != null);
        Assert.Same(first, PhotonLoader.Instance);
        Object.Destroy(first.gameObject);
        Host.Frames(1);
        // With the first loader's object destroyed, Instance returns a new loader instead of the
        // old one.
        PhotonLoader fresh = PhotonLoader.Instance;
        Assert.True(fresh != null && fresh != first);
        Solo a = new GameObject("A").AddComponent<Solo>();
        Solo b = holder.AddComponent<Solo>();
        Host.Frames(1);
        Assert.True(a != null && b == null && holder != null);
        Object.Destroy(a);
        Host.Frames(1);
        Solo c = holder.AddComponent<Solo>();
        Host.Frames(1);
        Assert.True(c != null);
    }
}
