using UnityEngine;

/// <summary>
/// A plain box for each screen of UIController whose own class is not here. boxType says which
/// screen it stands for.
/// </summary>
public class CommonBoxControl : UIBoxBase
{
	public UIBoxType boxType;

	public override void Init()
	{
	}

	public override void Show()
	{
		this.gameObject.SetActive(true);
	}

	public override void Hide()
	{
		this.gameObject.SetActive(false);
		UIController.Instance.Hide(boxType);
	}

	public override void BackOnClick()
	{
		Hide();
	}
}
