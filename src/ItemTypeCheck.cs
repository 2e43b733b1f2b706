/*
 * Trigger that tallies passed obstacles in GameData by type. Each tagged item entering it that has
 * IsHertPlayer false bumps the counter for its ItemType.
 */
using UnityEngine;
using PathologicalGames;


public class ItemTypeCheck : MonoBehaviour {

	private SpawnPool itemPool;

	private ItemBase item;

	void Start()
	{
		if(itemPool == null)
		{
			itemPool = PoolManager.Pools["ItemPool"];
		}
	}

	void OnTriggerEnter(Collider col)
	{
		if(col.CompareTag("Item"))
		{
			item = col.GetComponent<ItemBase>();

			if(!item.IsHertPlayer)
			{
				CalculateItemCount(item.itemType);
			}

		}
	}

	private void CalculateItemCount(ItemType type)
	{
		// Only these five types are counted; any other type falls to default and changes nothing.
		switch(type)
		{
		case ItemType.JumpObstacle:
			GameData.Instance.JumpObstacleCount++;
			break;
		case ItemType.RollObstacle:
			GameData.Instance.RollObstacleCount++;
			break;
		case ItemType.LadderBusObstacle:
			GameData.Instance.BusObstacleCount++;
			break;
		case ItemType.TruckObstacle:
			GameData.Instance.TuoBusObstacleCount++;
			break;
		case ItemType.TollStation:
			GameData.Instance.TollStationCount++;
			break;
		default:
			break;
		}
	}
}
