/*
 * A timed skill check: on enable a target zone is set at a random angle and an indicator sweeps
 * one full turn over two seconds. A click, or the sweep ending, grades the indicator's position as
 * Good, Normal or Fail, reports it to SkillChecker's manager and hides the window.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SkillCheckWindow : Window {

	[SerializeField] private Transform Area = null;
	[SerializeField] private Image NormalArea = null;
	[SerializeField] private Image GoodArea = null;
	[SerializeField] private Image Indicator = null;

    private float offset;
	private float percent;

	private const float TotalRotate = -360f;
	private const float TotalTime = 2f;

	public static float GoodThreshold = 0.05f;
	public static float NormalThreshold = 0.15f;

	public IActivatable SkillChecker { get; set; }

	private void Awake() {
	}

	private void OnEnable() {
        // Offset runs from 0.25 to 0.84 with default thresholds, so the zone [offset, offset+0.15]
        // stays within the turn; e.g. a roll of 0.3 gives offset 0.55 and a zone from 0.55 to
        // 0.70.
        offset = UnityEngine.Random.Range(0f, 0.74f - NormalThreshold) + 0.25f;
        Area.rotation = Quaternion.Euler(0f, 0f, offset * TotalRotate);
        NormalArea.fillAmount = NormalThreshold;
        GoodArea.fillAmount = GoodThreshold;
        StartCoroutine("CheckCoroutine");
    }

	private void OnDisable() {
	}

	private void Update() {
		if (Input.GetMouseButtonDown(0)) {
			Check();
		}
	}

	// Проверка успешности попытки //
	public void Check() {
		Indicator.transform.localRotation = Quaternion.Euler(0f, 0f, percent * TotalRotate);
		// SkillChecker must be assigned before the window can receive a click.
		SkillChecker.Manager.SkillCheck(SkillChecker as ActivatableObject, ConvertValidate(percent));
		// Stops the sweep so a click can't be followed by a second Check from the coroutine.
		StopAllCoroutines();
		Hide();
	}

	public IEnumerator CheckCoroutine() {
		percent = 0f;
		Indicator.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);
		for (float time = 0f; time < TotalTime; time += Time.deltaTime) {
			yield return new WaitForEndOfFrame();
			// percent climbs from 0 toward 1 as time nears TotalTime.
			percent = time / TotalTime;
			Indicator.transform.localRotation = Quaternion.Euler(0f, 0f, percent * TotalRotate);
		}
		Check();
	}

	/// <summary>
	/// With offset 0.55: percent 0.58 is Good (up to 0.60), 0.65 is Normal, and 0.50 or 0.71 is
	/// Fail.
	/// </summary>
	private Validate ConvertValidate(float percent) {
		var valid = Validate.Fail;
		if (percent <= (NormalThreshold + offset) && percent >= offset) {
			if (percent <= (GoodThreshold + offset)) {
				valid = Validate.Good;
			} else {
				valid = Validate.Normal;
			}
		} else {
			valid = Validate.Fail;
		}
		return valid;
	}
}
