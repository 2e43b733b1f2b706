/*
 * Trigger that starts the item animation on each tagged item it touches.
 */
using UnityEngine;


public class ItemAnimationCheck : MonoBehaviour {

	void OnTriggerEnter(Collider col)
	{
		if(col.CompareTag("Item"))
		{
			col.GetComponent<ItemBase>().PlayItemAnimation();
		}
	}
}
