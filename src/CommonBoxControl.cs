using UnityEngine;

/// <summary>
/// A plain box for each screen of UIController whose own class is not here. boxType says which
/// screen it stands for.
/// </summary>
public class CommonBoxControl : UIBoxBase
{
	public UIBoxType boxType;

	/// <summary>
	/// The main interface starts the menu music when the menu opens.
	/// </summary>
	public override void Init()
	{
		if (boxType == UIBoxType.MainInterface)
		{
			AudioManger.Instance.PlayMusic(AudioManger.MusicName.UIBackground);
		}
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

	/// <summary>
	/// UIController.Hide keeps curBoxType for the main interface and the model box, so their own
	/// back moves it on: the main interface asks to quit, the model box goes back to it.
	/// </summary>
	public override void BackOnClick()
	{
		if (boxType == UIBoxType.MainInterface)
		{
			UIController.Instance.Show(UIBoxType.QuitGameBox);
			return;
		}
		Hide();
		if (boxType == UIBoxType.ModelBox)
		{
			UIController.Instance.Show(UIBoxType.MainInterface);
		}
	}

	/// <summary>
	/// The model box's button of a locked model opens the summon box for it.
	/// </summary>
	void ZhaohuanBtOnClick(int modelId)
	{
		AotemanZaohuan.Instance.Show(modelId);
	}
}
