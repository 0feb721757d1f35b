/*
 * Moves the camera to a chosen preset transform over EffectTime seconds, blending position
 * linearly and rotation spherically.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CameraMoving : MonoBehaviour
{
	public Camera camera;
	public float EffectTime;
	public List<Transform> Positions;

	private Vector3 currentPosion;
	private Vector3 oldPosition;
	private Quaternion currentRotation;
	private Quaternion oldRotation;

	public void SetPosition(int number)
	{
		// Indices past the list and empty slots leave the camera where it is.
		if (number < Positions.Count && Positions[number] != null)
		{
			oldPosition = camera.transform.position;
			oldRotation = camera.transform.rotation;
			currentPosion = Positions[number].position;
			currentRotation = Positions[number].rotation;
			// A new request interrupts any running move and starts from the camera's current pose.
			StopAllCoroutines();
			StartCoroutine("MovingCoroutine");
		}
	}

	private IEnumerator MovingCoroutine()
	{
		float time = 0f;

		while(time < EffectTime)
		{
			camera.transform.position = Vector3.Lerp(oldPosition, currentPosion, time / EffectTime);
			camera.transform.rotation = Quaternion.Slerp(oldRotation, currentRotation, time / EffectTime);
			yield return new WaitForEndOfFrame();
			time += Time.deltaTime;
		}

		// The loop exits before the blend factor reaches 1, so the final pose is set here; with
		// EffectTime zero the camera jumps straight here.
		camera.transform.position = currentPosion;
		camera.transform.rotation = currentRotation;
	}
}
