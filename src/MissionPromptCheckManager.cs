/*
 * Spawns arrow markers from the ItemPool pool and attaches them to targets, allowing one mission
 * arrow per lane. isExistArrow holds one flag per lane, split on world x: below -1, from -1 up to
 * 1, and 1 or more. ShowMissionPrompt claims a lane's flag, and Recycle frees it before
 * despawning. Danger arrows skip the flags.
 */
using UnityEngine;
using PathologicalGames;


public class MissionPromptCheckManager : MonoBehaviour {

	public static MissionPromptCheckManager Instace;

	private bool[] isExistArrow = new bool[3];

	private SpawnPool itemPool;
	void Start()
	{
		// Instace is only set in Start, so callers before then see null.
		Instace = this;
		itemPool = PoolManager.Pools["ItemPool"];
	}

	public void ShowMissionPrompt(Vector3 offset,Transform target)
	{
		if(CheckRoadisExistArrow(target.position + offset))	
		{
			return;
		}

		Transform tran = itemPool.Spawn("TargetArrow");
		tran.GetComponent<ArrowEffect>().FollowTarget(target,offset);
	}

	public void ShowDangerPrompt(Vector3 offset , Transform target)
	{
		Transform tran = itemPool.Spawn("DangerArrow");
		tran.GetComponent<ArrowEffect>().FollowTarget(target,offset);
	}

	/// <summary>
	/// Checks and claims in one call: x -0.4 falls in the middle lane, so the first call returns
	/// false and sets the flag, and later calls return true.
	/// </summary>
	private bool CheckRoadisExistArrow(Vector3 pos)
	{
		if(pos.x < -1f)
		{
			if(isExistArrow[0])
			{
				return true;
			}
			else
			{
				isExistArrow[0] = true;
				return false;
			}
		}
		else if(pos.x >= -1f && pos.x < 1f)
		{
			if(isExistArrow[1])
			{
				return true;
			}
			else
			{
				isExistArrow[1] = true;
				return false;
			}
		}
		else if(pos.x >= 1f)
		{
			if(isExistArrow[2])
			{
				return true;
			}
			else
			{
				isExistArrow[2] = true;
				return false;
			}
		}

		return false;
	}

	/// <summary>
	/// Uses the arrow's own position at recycle time, so the flag is cleared only if the arrow is
	/// still in the lane it claimed.
	/// </summary>
	private void DeleteArrowFlag(Transform target)
	{
		if(target.position.x < -1f)
		{
			isExistArrow[0] = false;
		}
		else if(target.position.x >= -1f && target.position.x < 1f)
		{
			isExistArrow[1] = false;
		}
		else if(target.position.x >=1f)
		{
			isExistArrow[2] = false;
		}
	}

	public void Recycle(Transform tran)
	{
		DeleteArrowFlag(tran);
		itemPool.Despawn(tran);
	}
}
