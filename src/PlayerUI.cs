using UnityEngine;

/// <summary>
/// The run's on-screen display: the power-up time bars and item icons.
/// </summary>
public class PlayerUI : MonoBehaviour
{
	public static PlayerUI Instance;

	public ProgressBar MagnetTimeProgress;
	public ProgressBar ProtectOnceTimeProgress;

	public PlayerUIItemData MustKillItemData;
	public PlayerUIItemData MagnetItemData;
	public PlayerUIItemData ShieldItemData;

	void Awake()
	{
		Instance = this;
	}
}
