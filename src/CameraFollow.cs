using UnityEngine;
using System.Collections;

/// <summary>
/// Shakes the camera. It sits on a child of the CameraController object, so shaking its local
/// position does not fight the forward motion.
/// </summary>
public class CameraFollow : MonoBehaviour
{
	public static CameraFollow Instance;

	private float shakeTime = 0.3f;
	private float shakeAmount = 0.2f;
	private Vector3 origLocalPosition;

	void Awake()
	{
		Instance = this;
		origLocalPosition = transform.localPosition;
	}

	public void ActiveShake()
	{
		StopCoroutine("Shake");
		StartCoroutine("Shake");
	}

	private IEnumerator Shake()
	{
		float time = shakeTime;
		while (time > 0)
		{
			transform.localPosition = origLocalPosition + new Vector3(Random.Range(-shakeAmount, shakeAmount), Random.Range(-shakeAmount, shakeAmount), 0);
			time -= Time.deltaTime;
			yield return 0;
		}
		transform.localPosition = origLocalPosition;
	}
}
