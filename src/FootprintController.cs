/*
 * Drops pooled footprints behind the object while it is activated. Setting IsActivate raises
 * OnActivate or OnDeactivate only on a real change. Awake wires these events to handlers that have
 * the master client start or stop the footprint coroutine, or run it locally when offline. The
 * coroutine places a footprint one unit above the current position each time the object has moved
 * more than Distance since the last one, and shows it for ShadowTime.
 */
using System;
using System.Collections;
using UnityEngine;

[RequireComponent(typeof(PoolFootprint))]
public class FootprintController : Photon.MonoBehaviour
{
    IPoolFootprint Pool;

    [SerializeField]
    float Distance;

    private bool _isActivate;

    public float ShadowTime = 5;

    public GameObject bloodEffect;

    public event Action OnActivate;

    public event Action OnDeactivate;

    Vector3 oldPos;
    Vector3 newPos;

    void Awake()
    {
        bloodEffect.SetActive(false);
        PhotonUtility.Observe(this);
        Pool = GetComponent<IPoolFootprint>();

        OnActivate += BeginActivating;
        OnDeactivate += Deactivating;
    }

    public bool IsActivate
    {
        get
        {
            return _isActivate;
        }

        // Assigning the current value again raises nothing, so repeated true assignments do not
        // raise OnActivate a second time.
        set
        {
            var previous = _isActivate;
            _isActivate = value;

            if (!previous && _isActivate && OnActivate != null) OnActivate();
            if (previous && !_isActivate && OnDeactivate != null) OnDeactivate();
        }
    }

    public void SetActivate(bool value)
    {
        IsActivate = value;
    }

    void BeginActivating()
    { 
        if (PhotonNetwork.inRoom)
            photonView.RPC("ActivatingRPC", PhotonTargets.MasterClient);
        else
            ActivatingRPC();
    }

    [PunRPC]
    internal void ActivatingRPC()
    {
        _isActivate = true;

        StartCoroutine("FootprintsCoroutine");
    }

    void Deactivating()
    {
        if (PhotonNetwork.inRoom)
            photonView.RPC("DeactivatingRPC", PhotonTargets.MasterClient);
        else
            DeactivatingRPC();
    }

    [PunRPC]
    internal void DeactivatingRPC()
    {
        _isActivate = false;
        bloodEffect.SetActive(false);
    }

    IEnumerator FootprintsCoroutine()
    {
        oldPos = transform.position;
        // Checked once per frame; the loop ends after DeactivatingRPC clears _isActivate.
        while (_isActivate)
        {
            newPos = transform.position;
            // With Distance 1 and a move of 0.6 per frame, the gap is 1.2 on the second frame, so
            // a footprint appears every second frame.
            if (Vector3.Distance(newPos, oldPos) > Distance)
            {
                oldPos = newPos;
                Pool.GetObject(newPos + Vector3.up).Show(ShadowTime);
            }
            yield return new WaitForEndOfFrame();
        }
    }

    [PunRPC]
    internal void SetShadowTime(float value)
    {
        ShadowTime = value;
    }

    private void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
    {

    }
}
