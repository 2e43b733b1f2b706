/*
 * Trigger that collects each tagged item it touches, unless the magnet is already pulling that
 * item.
 */
using UnityEngine;

public class EnlargeCheck : MonoBehaviour
{
	private void OnTriggerEnter(Collider col)
	{
		if(col.CompareTag("Item"))
		{
			ItemBase item = col.GetComponent<ItemBase>();
			//正在使用着磁铁吸附的道具不会触发
			if(item.isUseAbsorbing) return;
			
			item.GetItem();
		}
	}
}
