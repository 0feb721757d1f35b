/*
 * Plays, as a one-shot on the object's AudioSource, the first serialized clip whose name equals
 * the given name; an unknown name plays nothing.
 */
using UnityEngine;

/// <summary>
/// Проигрывает звуки по имени.
/// </summary>
[RequireComponent(typeof(AudioSource))]
public class SoundPlayer : MonoBehaviour
{
    [SerializeField] private AudioClip[] clips = new AudioClip[0];

    public void Play(string name)
    {
        foreach (AudioClip clip in clips)
        {
            if (clip.name == name)
            {
                GetComponent<AudioSource>().PlayOneShot(clip);
                return;
            }
        }
    }
}
