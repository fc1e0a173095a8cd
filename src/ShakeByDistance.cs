/*
 * Runs a continuous camera shake whose strength grows as Player approaches. The scale is 1 minus
 * distance/Distance, clamped, so 5 units with Distance 10 gives 0.5, and 10 or more gives 0.
 */
using EZCameraShake;
using UnityEngine;

public class ShakeByDistance : MonoBehaviour
{
	private void Start()
	{
		this._shakeInstance = CameraShaker.Instance.StartShake(2f, 14f, 0f);
	}

	private void Update()
	{
		float distance = Vector3.Distance(this.Player.transform.position, base.transform.position);
		this._shakeInstance.ScaleMagnitude = 1f - Mathf.Clamp01(distance / this.Distance);
	}

	public GameObject Player;

	public float Distance = 10f;

	private CameraShakeInstance _shakeInstance;
}
