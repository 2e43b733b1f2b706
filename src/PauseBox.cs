using UnityEngine;

/// <summary>
/// The pause screen that the back key opens in the run. It resumes the run through the 3-2-1 of
/// GameResumeBox, or opens the in-level gift pack.
/// </summary>
public class PauseBox : MonoBehaviour
{
	public static PauseBox Instance;

	public void Init()
	{
		Instance = this;
	}

	public void Show()
	{
		gameObject.SetActive(true);
		GameBackClickManage.Instance.CurShowType = GameBackClickManage.ShowType.PauseBox;
	}

	public void Hide()
	{
		gameObject.SetActive(false);
		GameBackClickManage.Instance.CurShowType = GameBackClickManage.ShowType.Game;
	}

	/// <summary>
	/// Also what the back key does on this screen.
	/// </summary>
	public void ResumeBtOnClick()
	{
		Hide();
		GameResumeBox.Instance.Show();
	}

	void GiftBtOnClick()
	{
		Hide();
		GamePayBox.Instance.Show(true);
	}
}
