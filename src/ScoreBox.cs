using UnityEngine;

/// <summary>
/// The score screen after the record screen. It offers the score pack; its buttons, home and
/// again, stay off while the pack is open.
/// </summary>
public class ScoreBox : MonoBehaviour
{
	public static ScoreBox Instance;

	public tk2dTextMesh ScoreText;

	public BoxCollider[] buttonColliders;

	/// <summary>
	/// Set when the score pack is closed or not offered; the buttons then work again.
	/// </summary>
	[HideInInspector]
	public bool payBoxHide;

	private bool isButtonDisable;

	public void Init()
	{
		Instance = this;
	}

	public void Show()
	{
		ScoreText.text = ((int)GameData.Instance.ScoreCount).ToString();
		gameObject.SetActive(true);
		GameBackClickManage.Instance.CurShowType = GameBackClickManage.ShowType.ScoreBox;
		GameBackClickManage.Instance.PreType = GameBackClickManage.ShowType.Null;
		GamePayBox.Instance.Show();
	}

	public void SetButtonDisable()
	{
		payBoxHide = false;
		isButtonDisable = true;
		SetButtonEnable(false);
	}

	void HomeBtOnClick()
	{
		LoadingPage.Instance.LoadScene("UIScene");
	}

	void AgainBtOnClick()
	{
		LoadingPage.Instance.LoadScene("GameScene");
	}

	void Update()
	{
		if (payBoxHide && isButtonDisable)
		{
			isButtonDisable = false;
			SetButtonEnable(true);
		}
	}

	private void SetButtonEnable(bool enable)
	{
		for (int i = 0; i < buttonColliders.Length; i++)
		{
			buttonColliders[i].enabled = enable;
		}
	}
}
