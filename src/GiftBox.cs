using UnityEngine;

/// <summary>
/// The offer that opens when the player is short of an item, over the dialog that needed it.
/// </summary>
public class GiftBox : UIBoxBase
{
	public static GiftBox Instance;

	public override void Init()
	{
		Instance = this;
	}

	/// <summary>
	/// Shows the offer. UIController.Show(GiftBox) only records the box on top, it does not call
	/// Show() back.
	/// </summary>
	public void Show(PlayerData.ItemType type, bool flag)
	{
		Show();
		UIController.Instance.Show(UIBoxType.GiftBox);
	}

	public override void Show()
	{
		this.gameObject.SetActive(true);
	}

	public override void Hide()
	{
		this.gameObject.SetActive(false);
		UIController.Instance.Hide(UIBoxType.GiftBox);
	}

	public override void BackOnClick()
	{
		Hide();
	}
}
