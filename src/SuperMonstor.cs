using UnityEngine;

/// <summary>
/// A monster at the road side; its child trigger (SuperMonstorTriggle) makes it attack.
/// </summary>
public class SuperMonstor : MonoBehaviour
{
	public SuperMosterPos pos;

	public void MonsterAttack()
	{
		PlayerController.Instance.SuperMonsterEffect(pos);
	}
}
