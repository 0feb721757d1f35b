/*
 * Tracks every enabled gallows in a static list and the unoccupied ones in a static free list, so
 * callers can find the nearest gallows or the nearest free one. HangUp puts a survivor on the hook
 * and lowers its HangUpProgress on repeat hangings. It then shows a progress window and starts a
 * coroutine that drains that progress over killTime seconds, and tells the other clients which
 * survivor hangs there. Help empties the gallows and returns it to the free list.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

public class Gallows : Photon.MonoBehaviour, ITransformable
{
    [SerializeField]
    Transform Hook;

    static List<Gallows> list = new List<Gallows>();
    static List<Gallows> free = new List<Gallows>();


    Survivor hangupman;

    private const float killTime = 120f;

    /// <summary>
    /// Counts hangings for each survivor across all gallows; nothing in this class ever removes
    /// entries from this static dictionary.
    /// </summary>
    static Dictionary<Survivor, int/*cout*/> AttemptedToKill = new Dictionary<Survivor, int>();

    ActivableWindow activableWindow;

    public bool IsFree { get { return hangupman == null; } }

    Transform ITransformable.transform { get { return transform; } }

    void Awake()
    {
        PhotonUtility.Observe(this);
    }

    public void HangUp(Survivor victim)
    {
        hangupman = victim;

        if (free.Contains(this))
            free.Remove(this);

        hangupman.transform.position = Hook.position;
        hangupman.transform.localRotation = Hook.rotation;

        if (!AttemptedToKill.ContainsKey(victim))
        {
            AttemptedToKill.Add(victim, 1);
        }
        else
        {
            AttemptedToKill[victim]++;
        }

        // The second hanging caps progress at half of full and the third at a quarter; for
        // example, with full 100 and current 80, a second hanging sets it to 50.
        if (AttemptedToKill[victim] == 2 && victim.HangUpProgress > 0.5f * victim.FullHangUpProgress)
        {
            victim.HangUpProgress = 0.5f * victim.FullHangUpProgress;
        }

        if (AttemptedToKill[victim] == 3 && victim.HangUpProgress > 0.25f * victim.FullHangUpProgress)
        {
            victim.HangUpProgress = 0.25f * victim.FullHangUpProgress;
        }
            
        activableWindow = Window.GetWindow<ActivableWindow>();
        activableWindow.Activatable = null;
        activableWindow.Loading(0);
        activableWindow.Show();

        StartCoroutine("Killing");

        if (PhotonNetwork.inRoom)
            photonView.RPC("HangUpRPC", PhotonTargets.Others,victim.ID);
    }

    [PunRPC]
    internal void HangUpRPC(int id)
    {
        hangupman = User.GetUser(id) as Survivor;

        if (free.Contains(this))
            free.Remove(this);
    }

    IEnumerator Killing()
    {
        Debug.Log("Killing");

        // Drains the full amount in killTime seconds: full 100 gives about 0.83 per second, so a
        // survivor at full lasts 120 seconds.
        float speed = hangupman.FullHangUpProgress / killTime;

        while (hangupman != null && hangupman.State != SurvivorState.Disconnect && hangupman.State != SurvivorState.Dead)
        {
            hangupman.HangUpProgress -= speed * Time.deltaTime;

            activableWindow.Loading(hangupman.HangUpProgress / hangupman.FullHangUpProgress);

            yield return new WaitForEndOfFrame();
        }
    }

    public void Help()
    {
        // Only the client whose own player is hanged hides the window.
        if (hangupman.ID == PhotonNetwork.player.ID)
            activableWindow.Hide();

        hangupman = null;

        if (!free.Contains(this))
            free.Add(this);
    }

    void OnEnable()
    {
        if (!list.Contains(this))
            list.Add(this);

        // A gallows that is enabled while occupied stays out of the free list.
        if (IsFree)
            if (!free.Contains(this))
                free.Add(this);
    }

    void OnDisable()
    {
        if (list.Contains(this))
            list.Remove(this);

        if (free.Contains(this))
            free.Remove(this);
    }

    public static bool HaveFreeGallows()
    {
        return free.Count > 0;
    }

    public static Gallows GetNearGallowsFree(Vector3 position)
    {
        return UnityUtility.GetNearest(position, free);
    }

    public static Gallows GetNearGallows(Vector3 position)
    {
        return UnityUtility.GetNearest(position, list);
    }

    internal void OnDisconnectedFromPhoton()
    {
        if (list.Contains(this))
            list.Remove(this);

        if (free.Contains(this))
            free.Remove(this);
    }
}
