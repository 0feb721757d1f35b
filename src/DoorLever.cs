/*
 * Opens a door once lever progress reaches FullProgress; in a room the opening is sent buffered to
 * all clients, so players who join later also see the door open.
 */
using System;
using UnityEngine;

public class DoorLever : Photon.MonoBehaviour
{
    Animator animator;

    public static bool CanOpen = false;

    [SerializeField]
    private Door door;

    public float FullProgress = 10f;

    [SerializeField]
    private float _progress;

    public float Progress { get { return _progress; } set {

            _progress = value;

            // Every assignment at or above FullProgress sends Open again, while Open itself pins
            // _progress to FullProgress without passing through this setter.
            if (_progress >= FullProgress)
            {
                if (PhotonNetwork.inRoom)
                    photonView.RPC("Open", PhotonTargets.AllBuffered);
                else
                    Open();
            }

        }
    }


    void Awake()
    {
        CanOpen = false;

        animator = GetComponent<Animator>();
    }

    [PunRPC]
    internal void Open()
    {
        _progress = FullProgress;
        animator.SetBool("Open",true);
        door.Open();
    }

    public virtual void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
    {
    }
}
