using UnityEngine;
using System.Collections;
using PathologicalGames;

/// <summary>
/// An item on the road, spawned from ItemPool. The runner takes it through GetItem.
/// </summary>
public class ItemBase : MonoBehaviour
{
	public ItemType itemType;

	/// <summary>
	/// Set while the magnet pulls the item; the runner's triggers then leave it alone.
	/// </summary>
	[HideInInspector]
	public bool isUseAbsorbing;

	[HideInInspector]
	public bool IsHertPlayer;

	/// <summary>
	/// Units per second of the magnet pull, faster than any run speed.
	/// </summary>
	private float absorbSpeed = 40f;

	/// <summary>
	/// A coin is worth GameData.CoinMultiple coins, any other item one of its type. The item then
	/// goes back to the pool.
	/// </summary>
	public virtual void GetItem()
	{
		if (itemType == ItemType.Coin)
		{
			PlayerData.Instance.AddItemNum("Coin", GameData.Instance.CoinMultiple);
			PlayerController.Instance.PlayGetCoinParticle();
		}
		else
		{
			PlayerData.Instance.AddItemNum(itemType.ToString(), 1);
		}
		PoolManager.Pools["ItemPool"].Despawn(transform);
	}

	public virtual void PlayItemAnimation()
	{
		if (animation != null)
		{
			animation.Play();
		}
	}

	public virtual void UseAbsorbAnim(Transform target)
	{
		isUseAbsorbing = true;
		StartCoroutine(Absorb(target));
	}

	private IEnumerator Absorb(Transform target)
	{
		// The target moves with the runner, so the direction is taken again every frame.
		while (true)
		{
			while (GameData.Instance.IsPause)
			{
				yield return 0;
			}
			Vector3 offset = target.position - transform.position;
			float distance = Mathf.Sqrt(offset.x * offset.x + offset.y * offset.y + offset.z * offset.z);
			float step = absorbSpeed * Time.deltaTime;
			if (distance <= step)
			{
				break;
			}
			transform.position += offset * (step / distance);
			yield return 0;
		}
		transform.position = target.position;
		GetItem();
	}

	public virtual void Reset()
	{
		isUseAbsorbing = false;
		IsHertPlayer = false;
	}

	private void OnSpawned()
	{
		Reset();
	}
}
