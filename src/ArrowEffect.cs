using UnityEngine;
using System.Collections;
using PathologicalGames;

/// <summary>
/// A prompt arrow that hangs over its target until the target is gone or behind the runner.
/// </summary>
public class ArrowEffect : MonoBehaviour
{
	public void FollowTarget(Transform target, Vector3 offset)
	{
		transform.position = target.position + offset;
		StartCoroutine(Follow(target, offset));
	}

	private IEnumerator Follow(Transform target, Vector3 offset)
	{
		while (target.gameObject.activeInHierarchy && target.position.z >= PlayerController.Instance.transform.position.z)
		{
			transform.position = target.position + offset;
			yield return 0;
		}
		// A danger arrow takes no lane flag, so it goes straight back to the pool.
		if (name.CompareTo("DangerArrow") == 0)
		{
			PoolManager.Pools["ItemPool"].Despawn(transform);
		}
		else
		{
			MissionPromptCheckManager.Instace.Recycle(transform);
		}
	}
}
