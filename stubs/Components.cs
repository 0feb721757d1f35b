// Stand-in for the engine's UnityEngine API: the built-in components and asset types, headless.
using System.Collections.Generic;

namespace UnityEngine;
/// <summary>Place of a GameObject in the hierarchy; keeps local values, world ones go through the parents.</summary>
public class Transform : Component
{
    internal Transform parentT;
    internal readonly List<Transform> children = new();

    internal Transform() { }

    public Vector3 localPosition { get; internal set; }
    public Quaternion localRotation { get; set; } = Quaternion.identity;

    public Vector3 position
    {
        get => parentT is null ? localPosition : parentT.position + parentT.rotation * localPosition;
        set => localPosition = parentT is null ? value : Quaternion.Inverse(parentT.rotation) * (value - parentT.position);
    }

    public Quaternion rotation
    {
        get => parentT is null ? localRotation : parentT.rotation * localRotation;
        set => localRotation = parentT is null ? value : Quaternion.Inverse(parentT.rotation) * value;
    }

    public Vector3 forward => rotation * Vector3.forward;
    public Transform GetChild(int index) => children[index];

    public Transform parent => parentT;

    /// <summary>Reparents, keeping the world position and rotation.</summary>
    public void SetParent(Transform parent)
    {
        Vector3 p = position;
        Quaternion r = rotation;
        Attach(parent);
        position = p;
        rotation = r;
    }

    internal Transform Root => parentT is null ? this : parentT.Root;

    internal void Attach(Transform parent)
    {
        bool was = go.activeInHierarchy;
        parentT?.children.Remove(this);
        parentT = parent is null || parent.destroyed ? null : parent;
        parentT?.children.Add(this);
        if (was != go.activeInHierarchy) Engine.Sync(go);
    }
}

/// <summary>A sphere of the given radius around the transform's position; only trigger overlaps are reported.</summary>
public class Collider : Component
{
    public float radius { get; set; } = 0.5f;
    public bool isTrigger { get; set; }
}

/// <summary>Moves its transform by its velocity each frame; no gravity, no collisions.</summary>
public class Rigidbody : Component
{
    public Vector3 velocity { get; set; }
}

/// <summary>A camera; renders nothing here.</summary>
public class Camera : Behaviour { }

/// <summary>A light; lights nothing here.</summary>
public class Light : Behaviour { }

/// <summary>Plays no animation; the bool parameters it is given are not kept.</summary>
public class Animator : Behaviour
{
    public void SetBool(string name, bool value) { }
}

/// <summary>Draws nothing; only the enabled flag is kept.</summary>
public class Renderer : Component
{
    public bool enabled { get; set; } = true;
}

/// <summary>A mesh renderer; see Renderer.</summary>
public class MeshRenderer : Renderer { }

/// <summary>Plays no sound; Played is the host's record of the clips it was asked to play (not engine API).</summary>
public class AudioSource : Behaviour
{
    public List<AudioClip> Played = new();
    public void PlayOneShot(AudioClip clip) { if (clip != null) Played.Add(clip); }
}

/// <summary>A sound asset; holds no samples. The host may create blank ones.</summary>
public class AudioClip : Object
{
    public AudioClip() { }
}

/// <summary>An image asset; holds no pixels. The host may create blank ones.</summary>
public class Sprite : Object
{
    public Sprite() { }
}
