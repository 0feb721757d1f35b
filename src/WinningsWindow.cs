/*
 * A round-results screen. Awake leaves any Photon room, spawns the chosen character's model, sets
 * the title from mode and outcome, and records the prize amounts. Start commits the prize to the
 * bank and counts both amounts up on screen over two seconds. A rewarded ad can add 100 more to
 * the bank once per screen, and ShowMenu loads the main scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

/// <summary>
/// Просмотр результатов раунда
/// </summary>
public class WinningsWindow : MonoBehaviour {

	public UserInfo userInfo = null;

	public Text Title = null;
	public UnityEngine.UI.Text SS;
	public UnityEngine.UI.Text SE;
	public Transform PlayerPosition = null;
	public UnityEngine.UI.Text BonusText = null;
	public UnityEngine.UI.Button BonusButton = null;

	private const string placementId = "rewardedVideo";

	private float totalSS = 0;
	private float totalSE = 0;
	private float totalTime = 2f;

	private void Awake() {
		if (PhotonNetwork.inRoom) {
			PhotonNetwork.Disconnect();
		}
		PhotonLoader.OffWindow();
		Instantiate(Resources.Load<GameObject>(userInfo.Person.ModelPrefabPath), PlayerPosition);
		UpdateText();
		// Read here, before ShowCoroutine calls ReceivePrize, and used as the targets of the
		// count-up.
		totalSS = CoinSystem.Prize.SS;
		totalSE = CoinSystem.Prize.SE;
		BonusText.enabled = false;
	}

	// Use this for initialization
	void Start () {
		StartCoroutine("ShowCoroutine");
	}

	private IEnumerator ShowCoroutine() {
		// Example: totalSS 50 over 2 s gives 25 per second, so the text reads 25 after one second.
		float ssRate = totalSS / totalTime;
		float seRate = totalSE / totalTime;
		CoinSystem.ReceivePrize();
		CoinSystem.Save();
		for (float time = 0; time < totalTime; time +=Time.deltaTime) {
			SS.text = Mathf.CeilToInt(ssRate * time).ToString();
			SE.text = Mathf.CeilToInt(seRate * time).ToString();
			yield return new WaitForEndOfFrame();
		}
		// The loop stops just short of totalTime, so the exact totals are written afterwards.
		SS.text = Mathf.CeilToInt(totalSS).ToString();
		SE.text = Mathf.CeilToInt(totalSE).ToString();
	}

	public void GetBonus() {
		ShowOptions options = new ShowOptions();
		options.resultCallback = HandleShowResult;
		Advertisement.Show(placementId, options);
	}

	private void HandleShowResult(ShowResult result)
	{
		// Only a finished video pays out; the button is hidden so the bonus is taken once on this
		// screen, but the 100 is not added to the displayed counters.
		if (result == ShowResult.Finished)
		{
			BonusText.enabled = true;
			CoinSystem.AddPrize(100f, 0f);
			BonusButton.gameObject.SetActive(false);
			CoinSystem.ReceivePrize();
			CoinSystem.Save();
			Debug.Log ("Video completed - Offer a reward to the player");

		}
		else if (result == ShowResult.Skipped)
		{
			Debug.LogWarning ("Video was skipped - Do NOT reward the player");

		}
		else if (result == ShowResult.Failed)
		{
			Debug.LogError ("Video failed to show");
		}
	}

	public void ShowMenu() {
		PhotonLoader.LoadLevelPhoton("Main");
	}

	private void UpdateText() {
		// Picks one of four titles: maniac victory or defeat, survivor escape or death.
		if (userInfo.ManiacMod) {
			if (RoleController.Win) {
				Title.text = Translator.Translate("Victory!");
			} else {
				Title.text = Translator.Translate("Defeat!");
			}
		} else {
			if (RoleController.Win) {
				Title.text = Translator.Translate("You escaped!");
			} else {
				Title.text = Translator.Translate("You are dead!");
			}
		}
	}
}
