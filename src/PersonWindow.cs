/*
 * A character-selection screen that lets the player browse survivor or maniac characters, see each
 * one's name, description and perks, and confirm a choice. Awake builds index-to-model maps and
 * wires the buttons, and OnEnable resets the camera, follows bank changes and shows the first
 * character of the current mode. The mode flag lives on userInfo, so Swich, Show, NextPerson and
 * Finish all read one shared value. A rewarded ad grants coins and locks the bonus button for a
 * cooldown kept in a static timestamp.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class PersonWindow : Window {

	[SerializeField] private UserInfo userInfo = null;
	[SerializeField] private PerkUpgrader perkUpgrader = null;

	[SerializeField] private Button SwichButton = null;
	[SerializeField] private Button NextButton = null;
	[SerializeField] private Button PrevButton = null;
	[SerializeField] private Button BackButton = null;
	[SerializeField] private Button GameButton = null;
	[SerializeField] private Button BonusButton = null;
	[SerializeField] private Button PriceButton = null;

	[SerializeField] private Text TitleText = null;
	[SerializeField] private Text DescriptionText = null;
	[SerializeField] private Text ClosePersonText = null;
	[SerializeField] private Text BonusCountText = null;
	[SerializeField] private CoinText PriceText = null;
	[SerializeField] private CoinText MoneyText = null;

	[SerializeField] private Sprite survivorSprite = null;
	[SerializeField] private Sprite maniacSprite = null;

	[SerializeField] private PersonInfoComponent[] survivors = null;
	[SerializeField] private PersonInfoComponent[] maniacs = null;

	[SerializeField] private CameraMoving cameraMoving = null;

	/// <summary>
	/// Keyed by array index, so key i holds the same model as survivors[i] or maniacs[i]; Show
	/// compares these objects with activeObj to spot a repeated request.
	/// </summary>
	private Dictionary<int, GameObject> survivorDictionary = new Dictionary<int, GameObject>();
	private Dictionary<int, GameObject> maniacDictionary = new Dictionary<int, GameObject>();

	/// <summary>
	/// 0 - survivor
	/// 1 - maniac
	/// </summary>
	public bool ManiacMod {
		get {
			// Kept on userInfo rather than in this window, so the chosen mode stays on the user
			// object after the window closes.
			return (userInfo.ManiacMod);
		}
		set {
			userInfo.ManiacMod = value;
		}
	}

	/// <summary>
	/// Model currently displayed, or null after OnDisable; Show hides it before activating another.
	/// </summary>
	private GameObject activeObj = null;

	/// <summary>
	/// Index into whichever array the current mode selects; NextPerson and PrevPerson wrap it and
	/// Finish reads it.
	/// </summary>
	private int activNumber = 0;

	private const string placementId = "rewardedVideo";

	/// <summary>
	/// Cooldown in seconds between rewarded-ad bonuses (600 is ten minutes).
	/// </summary>
	private static float detlaBonusTime = 600f;
	/// <summary>
	/// Time.time at which the bonus unlocks again; static, so it outlives this window being
	/// disabled, and 0 means available at once.
	/// </summary>
	private static float bonusTime = 0f;

	/// <summary>
	/// Every model starts hidden and is initialised once; listeners are added here rather than in
	/// OnEnable so re-enabling doesn't register them twice.
	/// </summary>
	private void Awake() {
		for (int i = 0; i < survivors.Length; i++) {
			survivorDictionary.Add(i, survivors[i].gameObject);
			survivorDictionary[i].SetActive(false);
			survivorDictionary[i].GetComponent<PersonInfoComponent>().Init();
		}
		for (int i = 0; i < maniacs.Length; i++) {
			maniacDictionary.Add(i, maniacs[i].gameObject);
			maniacDictionary[i].SetActive(false);
			maniacDictionary[i].GetComponent<PersonInfoComponent>().Init();
		}
		SwichButton.onClick.AddListener(Swich);
		NextButton.onClick.AddListener(NextPerson);
		PrevButton.onClick.AddListener(PrevPerson);
		BackButton.onClick.AddListener(Back);
		GameButton.onClick.AddListener(Finish);
		CoinSystem.Init();
	}

	private void UpdateBank(Coin value) {
		MoneyText.Coin = value;
	}

	private void OnEnable() {
		cameraMoving.SetPosition(0);
		CoinSystem.UpdateCoint += UpdateBank;
		UpdateBank(CoinSystem.Bank);
		UpdateWindow();
		// OnDisable cleared activeObj, so this call never hits Show's early return and always
		// redraws the texts.
		Show(0);
		// Resumes the cooldown display; if bonusTime has passed, the loop is skipped and the
		// button is unlocked immediately.
		StartCoroutine("BonusTimerCoroutine");
	}

	private void OnDisable() {
		// Unsubscribing stops CoinSystem from calling into this window while it is hidden.
		CoinSystem.UpdateCoint -= UpdateBank;
		if (activeObj != null) {
			activeObj.SetActive(false);
		}
		activeObj = null;
	}

	private void UpdateWindow() {
		if (ManiacMod) {
			SwichButton.image.sprite = maniacSprite;
			// Paging buttons are hidden when the current list has one entry or none.
			PrevButton.gameObject.SetActive((maniacs.Length > 1));
			NextButton.gameObject.SetActive((maniacs.Length > 1));
		} else {
			SwichButton.image.sprite = survivorSprite;
			PrevButton.gameObject.SetActive((survivors.Length > 1));
			NextButton.gameObject.SetActive((survivors.Length > 1));
		}
	}

	private void Show(int numberSkin) {
		// Skips redrawing when the requested model is already shown in the current mode; after
		// Swich activeObj belongs to the other dictionary, so the check fails and the redraw goes
		// ahead.
		if ((ManiacMod) && (activeObj == maniacDictionary[numberSkin]) || 
			(!ManiacMod)&&(activeObj == survivorDictionary[numberSkin])) {
			return;
		}
		PersonInfo info = new PersonInfo();
		activNumber = numberSkin;
		if (activeObj != null) {
			activeObj.SetActive(false);
		}
		if (ManiacMod) {
			activeObj = maniacDictionary[numberSkin];
			info = maniacs[numberSkin].data;
		} else {
			activeObj = survivorDictionary[numberSkin];
			info = survivors[numberSkin].data;
		}
		perkUpgrader.Perks = info.perks;
		PriceText.gameObject.SetActive(false);
		PriceButton.gameObject.SetActive(false);
		// A locked character shows the lock text in place of the play button.
		ClosePersonText.gameObject.SetActive(!info.Open);
		GameButton.gameObject.SetActive(info.Open);
		TitleText.text = Translator.Translate(info.Name);
		DescriptionText.text = Translator.Translate(info.Description);
		activeObj.SetActive(true);
		// Resets any rotation left from the last time this model was shown.
		activeObj.transform.localRotation = Quaternion.identity;
	}

	public void Swich() {
		ManiacMod = !ManiacMod;
		UpdateWindow();
		// Changing mode always restarts at index 0 of the other list.
		Show(0);
	}

	public void Back() {
		Hide();
		Window.Show<MainWindow>();
	}

	public void Finish() {
		if (ManiacMod) {
			// The choice is stored in userInfo.Person before the next window opens; the results
			// screen later loads this entry's ModelPrefabPath.
			userInfo.Person = maniacs[activNumber].data;
		} else {
			userInfo.Person = survivors[activNumber].data;
		}
		Window.Show<ClientWindow>();
		Hide();
	}

	public void NextPerson() {
		activNumber++;
		// Wraps forward, e.g. with 3 maniacs, index 2 becomes 3 and resets to 0.
		if ((ManiacMod && activNumber >= maniacs.Length) || 
			(!ManiacMod && activNumber >= survivors.Length)) {
			activNumber = 0;
		}
		Show(activNumber);
	}

	public void PrevPerson() {
		activNumber--;
		if (activNumber < 0) {
			// Wraps backward, e.g. with 3 survivors, index 0 becomes -1 and then 2.
			activNumber = (ManiacMod ? (maniacs.Length) : survivors.Length) - 1;
		}
		Show(activNumber);
	}

	public void GetBonus() {
		ShowOptions options = new ShowOptions();
		options.resultCallback = HandleShowResult;
		// The ad plays asynchronously; the outcome arrives in HandleShowResult.
		Advertisement.Show(placementId, options);
	}

	private void HandleShowResult(ShowResult result) {
		// Only a finished video pays out: 100 goes into the prize, is moved into the bank and
		// saved, and the cooldown restarts.
		if (result == ShowResult.Finished) {
			Window.Show("Bonus Window");
			CoinSystem.AddPrize(100f, 0f);
			CoinSystem.ReceivePrize();
			CoinSystem.Save();
			PersonWindow.bonusTime = Time.time + PersonWindow.detlaBonusTime;
			BonusButton.interactable = false;
			StartCoroutine("BonusTimerCoroutine");
			Debug.Log("Video completed - Offer a reward to the player");
		} else if (result == ShowResult.Skipped) {
			Debug.LogWarning("Video was skipped - Do NOT reward the player");

		} else if (result == ShowResult.Failed) {
			Debug.LogError("Video failed to show");
		}
	}

	private IEnumerator BonusTimerCoroutine() {
		int tick = 0;
		int minut = 0;
		int second = 0;
		BonusButton.interactable = false;
		// Runs while the component is enabled and the cooldown is pending; afterwards the text is
		// hidden and the button unlocked.
		while (enabled && Time.time < PersonWindow.bonusTime) {
			// Example: 125.7 s left gives tick 125, shown as "2m 5s "; 120 s shows "2m " because a
			// zero part is omitted.
			tick = Mathf.FloorToInt(PersonWindow.bonusTime - Time.time);
			if (tick > 0) {
				minut = tick / 60;
				second = tick % 60;
				BonusCountText.text = ((minut > 0) ? (minut.ToString() + "m ") : string.Empty) + ((second > 0) ? (second.ToString() + "s ") : string.Empty);
				BonusCountText.enabled = true;
			} else {
				BonusCountText.enabled = false;
			}
			yield return new WaitForEndOfFrame();
		}
		BonusCountText.enabled = false;
		BonusButton.interactable = true;
	}

}
