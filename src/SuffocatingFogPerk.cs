/*
 * For each other player within Radius of the local maniac, sends an RPC to other clients that sets
 * that player's fog end distance to a shortened value, and restores the scene default when the
 * player leaves range. activateUser holds the IDs currently given the short fog, so an RPC goes
 * out only when a player enters or leaves the range. Init captures RenderSettings.fogEndDistance
 * as the default and derives the shortened radius by subtracting FogBonus.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "SuffocatingFog", menuName = "Perks/Maniac/Suffocating Fog")]
public class SuffocatingFogPerk : PassivePerk
{
    private float fogRadius;
    private float defaultFogRadius;
    private Transform maniac;

    private List<int> activateUser = new List<int>();

    public override float PassiveTime
    {
        get { return -1; }
    }
    public override float PassiveCooldownTime
    {
        get { return 0; }
    }

    [SerializeField]
    private float Radius = 10;
    [SerializeField]
    private float FogBonus = 10;

    protected override void BeginPassiveAction()
    {
    }

    protected override void EndPassiveAction()
    {
    }

    protected override void Init()
    {
        // Cleared so that IDs from an earlier match don't suppress the first RPC for a player.
        activateUser.Clear();
        maniac = User.Mine.transform;
        defaultFogRadius = RenderSettings.fogEndDistance;
        // Example: a default of 30 with FogBonus 10 gives 20; a default of 8 gives -2, which is
        // clamped to 0.
        fogRadius = defaultFogRadius - FogBonus;
        if(fogRadius<0)
        {
            fogRadius = 0;
        }
    }

    protected override void PassiveAction()
    {
        float distance = 0;
        foreach(var i in User.All)
        {
            // The local player is skipped.
            if(i.ID==PhotonNetwork.player.ID)
            {
                continue;
            }
            distance = Vector3.Distance(maniac.position, i.transform.position);
            // A distance of exactly Radius counts as outside.
            if(distance<Radius)
            {
                if(!activateUser.Contains(i.ID))
                {
                    if (PhotonNetwork.inRoom)
                    {
                        // Sent to every client except this one, through the target player's
                        // photonView.
                        i.photonView.RPC("SetFog", PhotonTargets.Others, fogRadius);
                    }
                        // The ID is recorded whether or not an RPC was sent, so leaving range is
                        // tracked offline too.
                        activateUser.Add(i.ID);
                }
            }
            else
            {
                if(activateUser.Contains(i.ID))
                {
                    activateUser.Remove(i.ID);
                    if (PhotonNetwork.inRoom)
                    {
                        i.photonView.RPC("SetFog", PhotonTargets.Others, defaultFogRadius);
                    }
                }
            }
        }
    }
}
