using UnityEngine;

/// <summary>
/// The awards gift packs are made of: an icon and a PlayerData item name.
/// </summary>
public class AwardData : IData {

	private static AwardData instance;
	
	private AwardData() {
		this.InitData ("Data/AwardData");
	}
	
	public static AwardData Instance {
		get{
			if(instance == null){
				instance = new AwardData();
			}
			return instance;
		}
	}

	public string GetIcon(int Id){
		return base.GetProperty("Icon", Id);
	}

	public string GetItemType(int Id){
		return base.GetProperty("ItemType", Id);
	}
}
