using UnityEngine;

/// <summary>
/// The state of one run. It lives in the run scene, so each run starts from these values.
/// </summary>
public class GameData : MonoSingletonBase<GameData>
{
	/// <summary>Seconds a shield lasts, before ProtectShieldTimeAddPercent.</summary>
	public const float ProtectShieldTime = 10f;
	public const float MagnetUseTime = 10f;
	/// <summary>How far the must-kill attack reaches.</summary>
	public const float MustKillDistance = 50f;
	public const float SpeedUpTime = 5f;
	public const float AircraftTime = 5f;
	public const float SpringJumpSpeed = 15f;

	/// <summary>Set while the run is paused.</summary>
	public bool IsPause;
	public bool IsDead;
	public bool IsGameEnd;
	public bool isStartRun;
	public bool isWin;
	public bool isInvincible;

	public PlayerState CurPlayerState = PlayerState.Null;
	public MissionCheckManager.CheckType curMissionType = MissionCheckManager.CheckType.Null;

	public float runSpeed = 10f;
	public float origRunSpeed = 10f;
	public float startRunSpeed = 10f;

	public int PlayerHP = 1;
	public float RunDistance;
	public float ScoreCount;

	/// <summary>PlayerData's selected model, read when the run begins.</summary>
	public int selectedModelId;

	public float ProtectShieldTimeAddPercent = 1f;
	/// <summary>Coins each picked-up coin is worth.</summary>
	public int CoinMultiple = 1;

	// Obstacles passed this run, for the missions.
	public int JumpObstacleCount;
	public int RollObstacleCount;
	public int BusObstacleCount;
	public int TuoBusObstacleCount;
	public int TollStationCount;
	public int XiahuaRollAndJumpCount;

	void Awake()
	{
		selectedModelId = PlayerData.Instance.GetSelectedModel();
		// Endless mode has no mission.
		if (!PlayerData.Instance.IsWuJinGameMode())
		{
			curMissionType = LevelData.Instance.GetMissionType(PlayerData.Instance.GetSelectedLevel());
		}
	}
}
