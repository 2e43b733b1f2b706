/*
 * Win marks the run won and starts the runner's win; once the runner raises its stand-up event,
 * the run ends and the record box shows.
 */
using UnityEngine;

/// <summary>
/// Ends the run with a win.
/// </summary>
public class MissionState : MonoBehaviour
{
	public static MissionState Instance;

	void Awake()
	{
		Instance = this;
	}

	public void Win()
	{
		GameData.Instance.isWin = true;
		PlayerController.Instance.PlayerWinToStandUpEvent += PlayerWinToStandUp;
		PlayerController.Instance.WaitToWin();
		PlayerController.Instance.Win();
	}

	private void PlayerWinToStandUp()
	{
		GameData.Instance.IsGameEnd = true;
		GameRecordBox.Instance.Show();
		PlayerData.Instance.SetNewPlayerState(false);
	}
}
