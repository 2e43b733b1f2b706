using UnityEngine;

/// <summary>
/// The run scene's start, as UIController is the menu's: it sets up the boxes and the runner,
/// shows the record screen when the runner dies and takes the back key.
/// </summary>
public class UIManager : MonoBehaviour
{
	public static UIManager Instance;

	public PlayerUI playerUI;
	public GameStartBox gameStartBox;
	public GameRecordBox gameRecordBox;
	public GameResumeBox gameResumeBox;
	public PauseBox pauseBox;
	public GamePayBox gamePayBox;
	public ScoreBox scoreBox;
	public PlayerController playerController;

	private bool isDeadShown;

	void Awake()
	{
		Instance = this;
		// GameStartBox.Init uses GameRecordBox.Instance, so the record box comes first.
		gameRecordBox.Init();
		gameStartBox.Init();
		gameResumeBox.Init();
		pauseBox.Init();
		gamePayBox.Init();
		scoreBox.Init();
		playerController.Init();
		// The back key stays off until the run starts (PlayerController.WaitToStartRun).
		GameBackClickManage.Instance.CurShowType = GameBackClickManage.ShowType.Game;
		gameStartBox.Show();
	}

	void Update()
	{
		if (!isDeadShown && GameData.Instance.IsDead)
		{
			isDeadShown = true;
			gameRecordBox.Show();
			PlayerData.Instance.SetNewPlayerState(false);
		}
	}

	void OnEnable()
	{
		PublicSceneObject.AndroidBackKeyEvent += AndroidBackOnClick;
	}

	void OnDisable()
	{
		PublicSceneObject.AndroidBackKeyEvent -= AndroidBackOnClick;
	}

	void AndroidBackOnClick()
	{
		if (!GameBackClickManage.Instance.AndroidBackKeyEnable)
		{
			return;
		}
		switch (GameBackClickManage.Instance.CurShowType)
		{
			case GameBackClickManage.ShowType.Game:
				GameData.Instance.IsPause = true;
				pauseBox.Show();
				break;
			case GameBackClickManage.ShowType.PauseBox:
				pauseBox.ResumeBtOnClick();
				break;
			case GameBackClickManage.ShowType.GamePayBox:
				gamePayBox.BackOnClick();
				break;
			case GameBackClickManage.ShowType.RecordBox:
				gameRecordBox.Hide();
				scoreBox.Show();
				break;
		}
	}
}
