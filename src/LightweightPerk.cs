/*
 * Shortens the local player's footprint shadow time by DeductTime once, at Init. In a Photon room
 * the new value is sent to the master client by RPC; otherwise it is set directly.
 */
using UnityEngine;

[CreateAssetMenuAttribute(fileName = "Lightweight", menuName = "Perks/Survivor/Lightweight")]
public class LightweightPerk : PassivePerk
{
    /// <summary>
    /// Has no default, so it is zero unless set on the asset, which leaves the shadow time
    /// unchanged.
    /// </summary>
    [SerializeField]
    private float DeductTime;

    private FootprintController footprints;
    public override float PassiveTime
    {
        get { return -1; }

    }
    public override float PassiveCooldownTime
    {
        get { return 0; }

    }
    protected override void BeginPassiveAction()
    {
    }
    protected override void EndPassiveAction()
    {
    }
    protected override void Init()
    {
        footprints = User.Mine.GetComponent<FootprintController>();
        if (PhotonNetwork.inRoom)
        {
            // The reduced time is computed from the local ShadowTime before sending, so the master
            // client receives the final value.
            footprints.photonView.RPC("SetShadowTime", PhotonTargets.MasterClient, footprints.ShadowTime - DeductTime);
        }
        else
        {
            footprints.SetShadowTime(footprints.ShadowTime - DeductTime);
        }
    }
    protected override void PassiveAction()
    {
    }

}
