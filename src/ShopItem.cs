/*
 * GameShopBox calls the setters to store the slot's item types, counts and pay code and to fill
 * its texts and sprites, which must happen before the buy button is used. The button hands the
 * stored pay code to PayBuild with BuyCall as the callback, and BuyCall reads the stored types and
 * counts.
 */
using UnityEngine;

/// <summary>
/// One goods slot of the shop. GameShopBox fills it from ShopData; the buy button pays and, on
/// "Success" only, adds the bought and the given items to PlayerData.
/// </summary>
public class ShopItem : MonoBehaviour
{
	public int ItemId;

	public tk2dSprite IconSprite;
	public tk2dSprite BuyIconSprite;
	public tk2dSprite GiftIconSprite;
	public tk2dTextMesh BuyCountText;
	public tk2dTextMesh GiftCountText;
	public tk2dTextMesh DiscountText;
	public tk2dTextMesh BuyButtonText;

	private string BuyType;
	private string GiftType;
	private int BuyCount;
	private int GiftCount;
	private int payCode;

	public void SetBuyType(string buyType)
	{
		BuyType = buyType;
	}

	public void SetGiftType(string giftType)
	{
		GiftType = giftType;
	}

	public void SetNumberText(string buyCount, string giftCount, string buyIcon, string giftIcon)
	{
		// int.Parse throws on text that is not a whole number and leaves the later fields
		// unchanged; the texts keep the strings as given, so "05" shows as typed but counts as 5.
		BuyCount = int.Parse(buyCount);
		GiftCount = int.Parse(giftCount);
		BuyCountText.text = buyCount;
		GiftCountText.text = giftCount;
		BuyIconSprite.SetSprite(buyIcon);
		GiftIconSprite.SetSprite(giftIcon);
	}

	public void SetDiscountText(string text)
	{
		DiscountText.text = text;
	}

	public void SetBuyButtonText(int cost)
	{
		BuyButtonText.text = cost.ToString();
	}

	public void SetIconSprite(string spriteName)
	{
		IconSprite.SetSprite(spriteName);
	}

	public void SetPayCodeIndex(int index)
	{
		payCode = index;
	}

	void BuyBtOnClick()
	{
		PayBuild.PayBuildPayManage.Instance.Pay(payCode, new PayBuild.PayBuildPayManage.PayCallBack(BuyCall));
	}

	void BuyCall(string result)
	{
		// Every result other than "Success" returns here, so the purchase and the gift are both
		// skipped.
		if(result.CompareTo("Success") != 0)
		{
			return;
		}
		PlayerData.Instance.AddItemNum(BuyType, BuyCount);
		PlayerData.Instance.AddItemNum(GiftType, GiftCount);
	}
}
