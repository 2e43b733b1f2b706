using UnityEngine;
using System.Collections;

/// <summary>
/// Starts and ends the runner's enlarged state.
/// </summary>
public class PlayerInfo : MonoBehaviour
{
	public static PlayerInfo Instance;

	/// <summary>
	/// Seconds of unpaused play the runner stays enlarged.
	/// </summary>
	private float enlargeTime = 8f;

	void Awake()
	{
		Instance = this;
	}

	public void CheckAndStartEnlarge()
	{
		if (GameData.Instance.CurPlayerState == PlayerState.Enlarge)
		{
			return;
		}
		GameData.Instance.CurPlayerState = PlayerState.Enlarge;
		PlayerController.Instance.Enlarge();
		StopCoroutine("CancleEnlarge");
		StartCoroutine("CancleEnlarge");
	}

	private IEnumerator CancleEnlarge()
	{
		// Enlarge pauses the game for its grow tween, so the time counts from the tween's end.
		float time = enlargeTime;
		while (time > 0)
		{
			while (GameData.Instance.IsPause)
			{
				yield return 0;
			}
			time -= Time.deltaTime;
			yield return 0;
		}
		PlayerController.Instance.Recovery();
		GameData.Instance.CurPlayerState = PlayerState.Null;
	}
}
