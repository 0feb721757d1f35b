/*
 * When the local player's survivor enters the trigger, this adds a 25/10 prize, marks the survivor
 * free and the round won, then loads Final.
 */
using UnityEngine;

public class ExitDoor : MonoBehaviour
{
    void OnTriggerEnter(Collider other)
    {
        Survivor surv = other.GetComponent<Survivor>();

        if (surv != null && surv.ID == PhotonNetwork.player.ID)
        {
            CoinSystem.AddPrize(25, 10);

            surv.State = SurvivorState.Free;

            RoleController.Win = true;

            PhotonLoader.LoadLevelPhoton("Final");
        }
    }
}
