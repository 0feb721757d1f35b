/*
 * Tracks repair progress as a map of shares per player, whose sum, capped at FullProgress, is the
 * generator's total. The local player assigns a new total to Progress. The setter works out its
 * own share, adds a coin bonus for any gain, and sends the share to the master client at most once
 * every 0.3 seconds. The view owner streams the whole map, and receivers merge every entry except
 * their own. Reaching FullProgress activates the generator once on every client.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class Generator : Photon.MonoBehaviour
{
    public static event Action<Generator> OnActivate;

    public Light light;
    private XRayObject xRayObject;

    private float progressUpdateTimeLast;
    private float progressUpdateTimeTotal = 0.3f;

    Dictionary<int/*User.ID*/,float /*Progress*/ > userProgress = new Dictionary<int, float>();

    private float allProgress;

    private float _fullProgress = 60;

    List<int> Activators = new List<int>();

    public float Progress
    {
        get
        {
            return allProgress;
        }
        set
        {
            // Subtracts the local share from the total, so that value minus the rest is this
            // player's new share; for example, total 20 with 5 local and value 23 gives others 15
            // and own 8.
            float othersProgress = allProgress;

            // удаление сохранения с сервера
            if (userProgress.ContainsKey(PhotonNetwork.player.ID))
            {
                othersProgress -= userProgress[PhotonNetwork.player.ID];
            }
            else
            {
                userProgress.Add(PhotonNetwork.player.ID,0);
            }


            float ownProgress = value - othersProgress;


            // создание бонуса
            if (ownProgress > userProgress[PhotonNetwork.player.ID])
                CoinSystem.AddPrizeBonus((ownProgress - userProgress[PhotonNetwork.player.ID]) * 10 / FullProgress, 0);

            // Adds the same gain to the total locally; unlike CalculateTotalProgress, this step
            // does not cap it.
            allProgress += ownProgress - userProgress[PhotonNetwork.player.ID] ;

            updateLocalProgress(PhotonNetwork.player.ID, ownProgress);

            // A change inside the 0.3-second window stays local until a later assignment or
            // SendProgress sends it.
            if (PhotonNetwork.inRoom && Time.time - progressUpdateTimeLast > progressUpdateTimeTotal)
            {
                photonView.RPC("updateLocalProgress", PhotonTargets.MasterClient, PhotonNetwork.player.ID, ownProgress);

                progressUpdateTimeLast = Time.time;
            }

            if (allProgress >= FullProgress)
            {
                Activate();
                if (PhotonNetwork.inRoom) photonView.RPC("Activate", PhotonTargets.OthersBuffered);
            }
        }
    }

    [PunRPC]
    internal void updateLocalProgress(int id, float prg)
    {
        if (userProgress.ContainsKey(id))
            userProgress[id] = prg;
        else
            userProgress.Add(id, prg);
    }

    /// <summary>
    /// Sends the local player's progress to the master at once: a last change within 0.3 s of
    /// the previous update was not sent.
    /// </summary>
    internal void SendProgress()
    {
        if (PhotonNetwork.inRoom && userProgress.ContainsKey(PhotonNetwork.player.ID))
            photonView.RPC("updateLocalProgress", PhotonTargets.MasterClient, PhotonNetwork.player.ID, userProgress[PhotonNetwork.player.ID]);
    }

    void CalculateTotalProgress()
    {
        float total = 0;

        foreach (int id in userProgress.Keys)
        {
            total += userProgress[id];
        }

        if (total > FullProgress)
            total = FullProgress;

        allProgress = total;
    }

    [PunRPC]
    internal void Activate()
    {
        // The flag ensures OnActivate is raised only once, even though Activate is reached from
        // the setter, RPCs and the stream.
        if (!activated)
        {
            activated = true;

            if (OnActivate != null) OnActivate(this);

            light.enabled = true;
        }
    }

    public float FullProgress
    { 
        get
        {
            return _fullProgress;
        }
        set
        {
            _fullProgress = value;
        }
    }

    void Awake()
    {
        light.enabled = false;
        xRayObject = GetComponent<XRayObject>();
    }

    [PunRPC]
    internal void Fail()
    {
        // Only the master client turns on the x-ray highlight, and Invoke switches it off two
        // seconds later.
        if (PhotonNetwork.isMasterClient)
        {
            xRayObject.Activate();
            Invoke("XRayOff", 2);
        }
    }

    void XRayOff()
    {
        xRayObject.Deactivate();
    }

    bool activated = false;

    public virtual void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
    {
        if (stream.isWriting)
        {
            // The count goes first so the reader knows how many id/progress pairs follow; writer
            // and reader must keep the same order.
            int count = userProgress.Keys.Count;

            stream.SendNext(count);

            foreach (int id in userProgress.Keys)
            {
                stream.SendNext(id);
                stream.SendNext(userProgress[id]);
            }

            CalculateTotalProgress();
        }
        else
        {
            int count = (int)stream.ReceiveNext();
            for (int i = 0; i < count; i++)
            {
                int id = (int)stream.ReceiveNext();
                float prg = (float)stream.ReceiveNext();

                // Skips the local entry so the stream never overwrites the share this client sets
                // through Progress.
                if (id != PhotonNetwork.player.ID)updateLocalProgress(id, prg);
            }

            CalculateTotalProgress();

            if (allProgress >= FullProgress)
            {
                Activate();
                if (PhotonNetwork.inRoom) photonView.RPC("Activate", PhotonTargets.Others);
            }
        }

    }
}
