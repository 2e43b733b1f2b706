using UnityEngine;

/// <summary>
/// The coin and jewel bar shown over some screens. Its back button goes back through the callback
/// the screen gave to Show.
/// </summary>
public class MoneyBox : MonoBehaviour
{
	public tk2dTextMesh CoinText;
	public tk2dTextMesh JewelText;

	private System.Action backCallBack;

	public void Show(System.Action backCall)
	{
		backCallBack = backCall;
		CoinText.text = PlayerData.Instance.GetItemNum(PlayerData.ItemType.Coin).ToString();
		JewelText.text = PlayerData.Instance.GetItemNum(PlayerData.ItemType.Jewel).ToString();
		this.gameObject.SetActive(true);
	}

	public void Hide()
	{
		this.gameObject.SetActive(false);
	}

	void BackBtOnClick()
	{
		backCallBack();
	}
}
