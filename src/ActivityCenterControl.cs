using UnityEngine;

/// <summary>
/// The activity center. Its turnplate button opens the turnplate box, which hides this one.
/// </summary>
public class ActivityCenterControl : UIBoxBase
{
	public static ActivityCenterControl Instance;

	public bool isFisrtIn = true;

	public override void Init()
	{
		Instance = this;
	}

	public override void Show()
	{
		this.gameObject.SetActive(true);
	}

	public override void Hide()
	{
		this.gameObject.SetActive(false);
		UIController.Instance.Hide(UIBoxType.ActivityCenterBox);
	}

	public override void BackOnClick()
	{
		Hide();
	}

	void TurnplateBtOnClick()
	{
		UIController.Instance.Show(UIBoxType.NewTurnplateBox);
	}
}
