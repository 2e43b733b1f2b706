/*
 * Trigger that hands this object's transform to each tagged item entering it, starting its absorb
 * animation.
 */
using UnityEngine;

public class MagnetCheck : MonoBehaviour
{
	void OnTriggerEnter(Collider col)
	{
		if(col.CompareTag("Item"))
		{
			ItemBase item = col.GetComponent<ItemBase>();
      		item.UseAbsorbAnim(transform);
		}
	}
}
