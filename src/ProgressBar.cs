using UnityEngine;
using System.Collections;

public class ProgressBar : MonoBehaviour {

	public tk2dUIMask ProgressMask;//遮罩
	
	public float width = 136;//当前进度条和最大进度条的长度
	public float Height = 20;//高度
	
	#region Custom function
	public void SetProgress (float proportion)
	{
		// The mask covers the unfilled part: width 136 at 0.25 gives a 102 mask.
		float distance = width * Mathf.Clamp01( proportion);
		ProgressMask.size = new Vector2(width - distance,ProgressMask.size.y);
		transform.FindChild("Mask").GetComponent<tk2dUIMask>().Build();
	}

	private float countDownTime;

	/// <summary>
	/// Shows the bar and empties it over time seconds of unpaused play, then hides it. A new call
	/// starts it again.
	/// </summary>
	public void StartCountDown(float time)
	{
		countDownTime = time;
		gameObject.SetActive(true);
		StopCoroutine("CountDown");
		StartCoroutine("CountDown");
	}

	private IEnumerator CountDown()
	{
		float left = countDownTime;
		while (left > 0)
		{
			while (GameData.Instance.IsPause)
			{
				yield return 0;
			}
			SetProgress(left / countDownTime);
			left -= Time.deltaTime;
			yield return 0;
		}
		gameObject.SetActive(false);
	}
	#endregion 
}
