/*
 * Trigger that shows guidance arrows over items ahead. For a new player it flags dinosaur
 * obstacles with a danger arrow. For the current mission type it shows a mission arrow over items
 * of the matching ItemType. Offsets lift each arrow to suit the item's height.
 * MissionPromptCheckManager supplies the arrows and allows at most one mission arrow per lane.
 */
using UnityEngine;

public class MissionPromptCheck : MonoBehaviour
{
	void OnTriggerEnter(Collider col)
	{
		if(col.CompareTag("Item"))
		{
			ItemBase item = col.GetComponent<ItemBase>();

			// The danger arrow is independent of the mission switch below, so during a
			// KillDinosaur mission a new player's dinosaur gets both a danger arrow and a mission
			// arrow.
			if(PlayerData.Instance.GetNewPlayerState())
			{
				if(item.itemType == ItemType.DinosaurObstacle)
					MissionPromptCheckManager.Instace.ShowDangerPrompt(Vector3.up * 5,col.transform);
			}

			// Mission types without a case here show no mission arrow.
			switch(GameData.Instance.curMissionType)
			{
					//X键跳过障碍物
				case MissionCheckManager.CheckType.RecycleJumpObstacle:
					if(item.itemType == ItemType.JumpObstacle)
						MissionPromptCheckManager.Instace.ShowMissionPrompt(Vector3.up * 2, col.transform);
					break;
					//空格滑过障碍物
				case MissionCheckManager.CheckType.RecycleRollObstacle:
					if(item.itemType == ItemType.RollObstacle)
						MissionPromptCheckManager.Instace.ShowMissionPrompt(Vector3.up * 3.5f, col.transform);
					break;
					//打踢小怪兽
				case MissionCheckManager.CheckType.KillLitttlObstacle:
					if(item.itemType == ItemType.LittleObstacle)
						MissionPromptCheckManager.Instace.ShowMissionPrompt(Vector3.up * 2, col.transform);
					break;
					//收集彩星
				case MissionCheckManager.CheckType.CollectCaiXing:
					if(item.itemType == ItemType.CaiSeXing)	
						MissionPromptCheckManager.Instace.ShowMissionPrompt(Vector3.up * 2.5f, col.transform);
					break;
					//获得超人结
				case MissionCheckManager.CheckType.CollectChaoRenJieZhi:
					if(item.itemType == ItemType.ChaoRenJieZhi)	
						MissionPromptCheckManager.Instace.ShowMissionPrompt(Vector3.up * 2.5f, col.transform);
					break;
					//获得塞文结
				case MissionCheckManager.CheckType.CollectSaiWenJieZhi:
					if(item.itemType == ItemType.SaiWenJieZhi)	
						MissionPromptCheckManager.Instace.ShowMissionPrompt(Vector3.up * 2.5f, col.transform);
					break;
					//踢/踩恐龙
				case MissionCheckManager.CheckType.KillDinosaur:
					if(item.itemType == ItemType.DinosaurObstacle)
						MissionPromptCheckManager.Instace.ShowMissionPrompt(Vector3.up * 5, col.transform);
					break;
					//回收收费站
				case MissionCheckManager.CheckType.RecycleTollStation:
					if(item.itemType == ItemType.TollStation)
					{
						// The item named LeftTollStation gets one arrow straight above it. Any
						// other toll station gets two arrows, 1.8 to each side at height 2, and
						// each one passes the lane check on its own. For a target at x 0, they
						// land at x -1.8 in the left lane and x 1.8 in the right lane.
						if(col.name.CompareTo("LeftTollStation") == 0)
							MissionPromptCheckManager.Instace.ShowMissionPrompt(Vector3.up * 3, col.transform);
						else
						{
							MissionPromptCheckManager.Instace.ShowMissionPrompt(new Vector3(-1.8f, 2.0f, 0), col.transform);
							MissionPromptCheckManager.Instace.ShowMissionPrompt(new Vector3(1.8f, 2.0f, 0), col.transform);
						}
					}
					break;
					//通过X+Z障碍物
				case MissionCheckManager.CheckType.XiaHuaRollAndJump:
					if(item.itemType == ItemType.RollAndJump)
						MissionPromptCheckManager.Instace.ShowMissionPrompt(Vector3.up * 2, col.transform);
					break;
					//回收拖车
				case MissionCheckManager.CheckType.RecycleTuoBusObstacle:
					if(item.itemType == ItemType.TruckObstacle)
						MissionPromptCheckManager.Instace.ShowMissionPrompt(Vector3.up * 2, col.transform);
					break;
					//回收直达巴士
				case MissionCheckManager.CheckType.RecycleBusObstacle:
					if(item.itemType == ItemType.LadderBusObstacle)
						MissionPromptCheckManager.Instace.ShowMissionPrompt(Vector3.up * 3.5f, col.transform);
					break;
			}
		}
	}
}
