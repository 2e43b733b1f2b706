using UnityEngine;

/// <summary>
/// What an item on the road is. Coin shares its name with PlayerData's item.
/// </summary>
public enum ItemType
{
	Coin,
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
