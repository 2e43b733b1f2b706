using UnityEngine;

/// <summary>
/// The turnplate's slots, Ids 0 to 9; the probabilities are weights summing to 100.
/// </summary>
public class TurnplateData : IData {

	private static TurnplateData instance;
	
	private TurnplateData() {
		this.InitData ("Data/TurnplateData");
	}
	
	public static TurnplateData Instance {
		get{
			if(instance == null){
				instance = new TurnplateData();
			}
			return instance;
		}
	}

	public int GetItemCount(){
		return base.GetDataRow();
	}

	public int GetProbability(int Id){
		return int.Parse(base.GetProperty("Probability", Id));
	}

	public int GetAwardCount(int Id){
		return int.Parse(base.GetProperty("AwardCount", Id));
	}

	public string GetSpriteName(int Id){
		return base.GetProperty("SpriteName", Id);
	}

	/// <summary>
	/// Gives the player the slot's count of its item.
	/// </summary>
	public void AddAward(int Id){
		PlayerData.Instance.AddItemNum(base.GetProperty("ItemType", Id), GetAwardCount(Id));
	}
}
