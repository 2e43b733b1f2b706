using UnityEngine;
using PathologicalGames;

/// <summary>
/// An obstacle: GetItem is the runner running into it.
/// </summary>
public class ObstacleBase : ItemBase
{
	public override void GetItem()
	{
		// Invincible, enlarged, or in the must-kill or remove-obstacle window: it is knocked away
		// and the runner is unhurt.
		if (GameData.Instance.isInvincible
			|| GameData.Instance.CurPlayerState == PlayerState.Enlarge
			|| PlayerController.Instance.IsMustKillong
			|| PlayerController.Instance.isReduceHideItem)
		{
			PoolManager.Pools["ItemPool"].Despawn(transform);
		}
		else if (PlayerController.Instance.CheckProtectShield())
		{
			PlayerController.Instance.ProtectShieldCollisionEffect();
		}
		else
		{
			IsHertPlayer = true;
			GameData.Instance.PlayerHP--;
			PlayerController.Instance.PlayDieAction(itemType == ItemType.TruckObstacle);
		}
	}

	/// <summary>
	/// The magnet never pulls an obstacle.
	/// </summary>
	public override void UseAbsorbAnim(Transform target)
	{
	}
}
