using UnityEngine;

/// <summary>
/// Per level, whether the in-level gift pack and the end-of-level score pack are offered, and the
/// level's mission.
/// </summary>
public class LevelData : IData {

	private static LevelData instance;
	
	private LevelData() {
		this.InitData ("Data/LevelData");
	}
	
	public static LevelData Instance {
		get{
			if(instance == null){
				instance = new LevelData();
			}
			return instance;
		}
	}

	public bool GetIsShowLevelGift(int Id){
		return int.Parse(base.GetProperty("IsShowLevelGift", Id)) == 1;
	}

	public bool GetIsShowEndLevelGfit(int Id){
		return int.Parse(base.GetProperty("IsShowEndLevelGift", Id)) == 1;
	}

	/// <summary>
	/// A MissionCheckManager.CheckType name.
	/// </summary>
	public MissionCheckManager.CheckType GetMissionType(int Id){
		return (MissionCheckManager.CheckType)System.Enum.Parse(typeof(MissionCheckManager.CheckType), base.GetProperty("MissionType", Id));
	}
}
