using UnityEngine;
using System.Collections;

/// <summary>
/// Shows what a bought gift pack held (children Item1 to Item5, each with a Count text, filled by
/// GamePayBox), then hands back to the run or the score screen.
/// </summary>
public class DiscountGiftEffect : MonoBehaviour
{
	private float showTime = 1.5f;

	public void ShowDiscountGiftEffect(int type, bool isGuanqia)
	{
		gameObject.SetActive(true);
		StartCoroutine(PlayEffect(isGuanqia));
	}

	private IEnumerator PlayEffect(bool isGuanqia)
	{
		yield return new WaitForSeconds(showTime);
		GameBackClickManage.Instance.AndroidBackKeyEnable = true;
		if (isGuanqia)
		{
			GameResumeBox.Instance.Show();
		}
		else
		{
			ScoreBox.Instance.payBoxHide = true;
		}
		// Deactivating ends this coroutine, so it comes last.
		gameObject.SetActive(false);
	}
}
