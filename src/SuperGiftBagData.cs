/*
 * Reads super gift bag entries by id through a singleton whose constructor passes
 * Data/SuperGiftData to InitData. Each getter fetches one named column.
 */
using UnityEngine;

public class SuperGiftBagData : IData {

	private static SuperGiftBagData instance;
	
	private SuperGiftBagData() {
		this.InitData ("Data/SuperGiftData");
	}
	
	public static SuperGiftBagData Instance {
		get{
			if(instance == null){
				instance = new SuperGiftBagData();
			}
			return instance;
		}
	}

	public string GetItemType(int Id){
		return base.GetProperty("ItemType", Id);
	}

	public string GetGiftName(int Id){
		return base.GetProperty("GiftName", Id);
	}

	/// <summary>
	/// Parses the count, so a non-integer value throws.
	/// </summary>
	public int GetGiftCount(int Id){
		return int.Parse(base.GetProperty("GiftCount", Id));
	}

	public string GetGiftIcon(int Id){
		return base.GetProperty("GiftIcon", Id);
	}
}
