using UnityEngine;

/// <summary>
/// The runner models. Ids are 100 × kind + n (see IDTool.GetModleKind).
/// </summary>
public class ModelData : IData {

	private static ModelData instance;
	
	private ModelData() {
		this.InitData ("Data/ModelData");
	}
	
	public static ModelData Instance {
		get{
			if(instance == null){
				instance = new ModelData();
			}
			return instance;
		}
	}

	public string GetName(int Id){
		return base.GetProperty("Name", Id);
	}

	/// <summary>
	/// "Coin" or "Jewel": what the model costs.
	/// </summary>
	public string GetUpgradeType(int Id){
		return base.GetProperty("UpgradeType", Id);
	}

	public int GetUpgradeCount(int Id){
		return int.Parse(base.GetProperty("UpgradeCount", Id));
	}

	public string GetPlayerIcon(int Id){
		return base.GetProperty("PlayerIcon", Id);
	}

	/// <summary>
	/// The name of the model's prefab in the model pool.
	/// </summary>
	public string GetPrefabName(int Id){
		return base.GetProperty("PrefabName", Id);
	}

	/// <summary>
	/// Seconds of the opening show, between 1.2 and 4.
	/// </summary>
	public float GetKaiChangTime(int Id){
		return float.Parse(base.GetProperty("KaiChangTime", Id));
	}
}
