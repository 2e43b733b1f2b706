using UnityEngine;

/// <summary>
/// What an item on the road is. The first three share their names with PlayerData's items.
/// </summary>
public enum ItemType
{
	Coin,
	Jewel,
	ProtectShield,
	JumpObstacle,
	RollObstacle,
	LadderBusObstacle,
	TruckObstacle,
	TollStation,
	LittleObstacle,
	DinosaurObstacle,
	RollAndJump,
	CaiSeXing,
	ChaoRenJieZhi,
	SaiWenJieZhi
}
