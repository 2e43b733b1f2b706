using UnityEngine;
using Holoville.HOTween;

/// <summary>
/// The run camera: it moves behind the runner when the run starts and keeps pace with it.
/// </summary>
public class CameraController : MonoBehaviour
{
	public static CameraController Instance;

	/// <summary>
	/// The running place relative to the runner.
	/// </summary>
	private Vector3 offset = new Vector3(0, 3, -5);

	void Awake()
	{
		Instance = this;
	}

	public void StartRun()
	{
		HOTween.To(transform, 1f, new TweenParms().Prop("position", PlayerController.Instance.transform.position + offset));
	}

	public void MoveForward()
	{
		transform.position = new Vector3(transform.position.x, transform.position.y, PlayerController.Instance.transform.position.z + offset.z);
	}
}
