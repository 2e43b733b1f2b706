using UnityEngine;

/// <summary>
/// Holds the kinds of mission a run can have.
/// </summary>
public class MissionCheckManager
{
	/// <summary>
	/// Null is no mission, the default of GameData.curMissionType.
	/// </summary>
	public enum CheckType
	{
		Null,
		RecycleJumpObstacle,
		RecycleRollObstacle,
		KillLitttlObstacle,
		CollectCaiXing,
		CollectChaoRenJieZhi,
		CollectSaiWenJieZhi,
		KillDinosaur,
		RecycleTollStation,
		XiaHuaRollAndJump,
		RecycleTuoBusObstacle,
		RecycleBusObstacle
	}
}
