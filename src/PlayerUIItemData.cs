using UnityEngine;

/// <summary>
/// An item icon on PlayerUI that flashes an effect when its power-up starts.
/// </summary>
public class PlayerUIItemData : MonoBehaviour
{
	public ParticleSystem clippedEffect;

	public void ShowClippedEffect()
	{
		clippedEffect.Play();
	}
}
