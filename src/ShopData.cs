/*
 * Exposes each shop entry's fields by id through one lazily created instance. Every getter asks
 * the base class for one named column of the row with that id. Only the cost and pay code index
 * are converted to numbers.
 */
using UnityEngine;

public class ShopData : IData {

	private static ShopData instance;
	
	private ShopData() {
		this.InitData ("Data/ShopData");
	}
	
	/// <summary>
	/// Built on first access, so InitData runs once with the Data/ShopData path before any getter
	/// can be reached.
	/// </summary>
	public static ShopData Instance {
		get{
			if(instance == null){
				instance = new ShopData();
			}
			return instance;
		}
	}

	public string GetName(int Id){
		return base.GetProperty("Name", Id);
	}
	
	public string GetIconSpriteName(int Id){
		return base.GetProperty("IconName", Id);
	}

	public string GetDiscountText(int Id){
		return base.GetProperty("DiscountText", Id);
	}

	/// <summary>
	/// int.Parse throws if the stored value is not an integer string; GetPayCodeIndex behaves the
	/// same way.
	/// </summary>
	public int GetCost(int Id){
		return int.Parse(base.GetProperty("Cost", Id));
	}

	public string GetBuyType(int Id){
		return base.GetProperty ("BuyType", Id);
	}

	/// <summary>
	/// Both count getters return the raw string, unlike GetCost.
	/// </summary>
	public string GetBuyCount(int Id){
		return base.GetProperty ("BuyCount", Id);
	}

	public string GetGiftType(int Id){
		return base.GetProperty ("GiftType", Id);
	}

	public string GetGiftCount(int Id){
		return base.GetProperty ("GiftCount", Id);
	}

	public int GetPayCodeIndex(int Id){
		return int.Parse(base.GetProperty ("PayCodeIndex", Id));
	}

	public string GetBuyIconName(int Id){
		return base.GetProperty ("BuyIconName", Id);
	}

	public string GetGiftIconName(int Id){
		return base.GetProperty ("GiftIconName", Id);
	}

	public string GetDescText(int Id){
		return base.GetProperty ("DescText", Id);
	}
}
