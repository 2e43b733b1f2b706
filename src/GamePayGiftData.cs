using UnityEngine;

/// <summary>
/// The discount gift packs of the run scene, one row per GamePayGiftType, keyed by its value.
/// </summary>
public class GamePayGiftData : IData {

	/// <summary>
	/// GamePayBox sends the value minus 2 as the purchase label, so the paid packs give 0 and 1.
	/// </summary>
	public enum GamePayGiftType {
		FreeKuiZheng = 1,
		PayKuiZheng = 2,
		MiChang = 3
	}

	private static GamePayGiftData instance;
	
	private GamePayGiftData() {
		this.InitData ("Data/GamePayGiftData");
	}
	
	public static GamePayGiftData Instance {
		get{
			if(instance == null){
				instance = new GamePayGiftData();
			}
			return instance;
		}
	}

	public string GetPrice(GamePayGiftType type){
		return base.GetProperty("Price", (int)type);
	}

	public string GetTitleSpriteName(GamePayGiftType type){
		return base.GetProperty("TitleSpriteName", (int)type);
	}

	/// <summary>
	/// "awardId=count|awardId=count", at most five entries; award ids are AwardData ids.
	/// </summary>
	public string GetGiftStr(GamePayGiftType type){
		return base.GetProperty("GiftStr", (int)type);
	}

	public int GetPayId(GamePayGiftType type){
		return int.Parse(base.GetProperty("PayId", (int)type));
	}
}
