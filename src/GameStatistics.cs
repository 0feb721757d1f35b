/*
 * Shows one indicator for each survivor, plus the number of generators still needed. Awake maps
 * each survivor state to a sprite and subscribes to generator count changes. A coroutine then
 * waits until every room player has a User, or offline until at least one does. It binds survivors
 * in User.All order to consecutive SurvIndicators entries and subscribes to their state and HP
 * events. Indicators are keyed by survivor ID, and disconnect handling looks them up by player ID.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;
using System.Collections.Generic;

public class GameStatistics : Photon.MonoBehaviour
{
    [SerializeField]
    SurvIndicator[] SurvIndicators;

    /// <summary>
    /// Filled only by LoadUser; until then the update handlers find no entries.
    /// </summary>
    Dictionary<int,SurvIndicator> survDictionary = new Dictionary<int, SurvIndicator>();

    Dictionary<SurvivorState, Sprite> stateDictionary = new Dictionary<SurvivorState, Sprite>();

    [SerializeField]
    Sprite DisconnectStateSprite;

    [SerializeField]
    Sprite HealthyStateSprite;

    [SerializeField]
    Sprite WoundedStateSprite;

    [SerializeField]
    Sprite СreepyStateSprite;

    [SerializeField]
    Sprite HelplessStateSprite;

    [SerializeField]
    Sprite DeadStateSprite;

    [SerializeField]
    Sprite FreeStateSprite;

    [SerializeField]
    Text GenerateCount;

    void Awake()
    {
        RoleController.UpdateGeneratorCount += UpdateGenerator;
        GenerateCount.text = RoleController.NeedGeneratorCount.ToString();

        // UpdateState indexes this dictionary directly, so every state a survivor can take must be
        // added here exactly once.
        stateDictionary.Add(SurvivorState.Disconnect, DisconnectStateSprite);
        stateDictionary.Add(SurvivorState.Healthy, HealthyStateSprite);
        stateDictionary.Add(SurvivorState.Wounded, WoundedStateSprite);
        stateDictionary.Add(SurvivorState.Сreepy, СreepyStateSprite);
        stateDictionary.Add(SurvivorState.Helpless, HelplessStateSprite);
        stateDictionary.Add(SurvivorState.Dead, DeadStateSprite);
        stateDictionary.Add(SurvivorState.Free, FreeStateSprite);

        StartCoroutine("LoadUser");
    }

    void OnDestroy()
    {
        RoleController.UpdateGeneratorCount -= UpdateGenerator;
    }

    IEnumerator LoadUser()
    {
        if (PhotonNetwork.inRoom)
            while (User.All.Count < PhotonNetwork.room.PlayerCount)
            {
                yield return new WaitForEndOfFrame();
            }
        else
            while (User.All.Count == 0)
            {
                yield return new WaitForEndOfFrame();
            }

        Survivor surv = null;

        int i = 0;

        foreach (var u in User.All)
        {
            if (u is Survivor)
            {
                surv = u as Survivor;

                // SurvIndicators must hold at least as many entries as there are survivors.
                survDictionary.Add(surv.ID, SurvIndicators[i]);

                surv.OnUpdateState += UpdateState;
                surv.OnUpdateHp += UpdateHp;

                // Calling both handlers right away shows the current state and HP before any event
                // arrives.
                UpdateState(surv);
                UpdateHp(surv);

                i++;
            }
        }
    }

    private void UpdateState(Survivor surv)
    {
        if (survDictionary.ContainsKey(surv.ID))
        {
            survDictionary[surv.ID].stateImages.sprite = stateDictionary[surv.State];
        }

        // The full-HP image is visible only while the survivor is Helpless.
        survDictionary[surv.ID].fullHpImages.gameObject.SetActive(surv.State == SurvivorState.Helpless);
    }

    private void UpdateHp(Survivor surv)
    {
        if (survDictionary.ContainsKey(surv.ID))
        {
            // The fill is the share of hang-up progress left; for example, 30 of 60 shows half the
            // bar.
            survDictionary[surv.ID].hpImages.fillAmount = surv.HangUpProgress / surv.FullHangUpProgress;
        }
    }

    private void UpdateGenerator()
    {
        GenerateCount.text = RoleController.NeedGeneratorCount.ToString();

    }

    /// <summary>
    /// The new sprite depends on the one shown now: Helpless becomes Dead, Dead and Free stay as
    /// they are, and any other becomes Disconnect.
    /// </summary>
    internal void OnPhotonPlayerDisconnected(PhotonPlayer otherPlayer)
    {
        if (survDictionary.ContainsKey(otherPlayer.ID))
        {
            if (survDictionary[otherPlayer.ID].stateImages.sprite == stateDictionary[SurvivorState.Helpless])
            {
                survDictionary[otherPlayer.ID].stateImages.sprite = stateDictionary[SurvivorState.Dead];
            }
            else if (survDictionary[otherPlayer.ID].stateImages.sprite != stateDictionary[SurvivorState.Dead] && survDictionary[otherPlayer.ID].stateImages.sprite != stateDictionary[SurvivorState.Free])
            {
                survDictionary[otherPlayer.ID].stateImages.sprite = stateDictionary[SurvivorState.Disconnect];
            }

            survDictionary[otherPlayer.ID].fullHpImages.gameObject.SetActive(false);

        }
    }

    [Serializable]
    internal class SurvIndicator
    {
        public Image stateImages;
        public Image fullHpImages;
        public Image hpImages;
    }
}
