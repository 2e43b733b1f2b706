using UnityEngine;

/// <summary>
/// Where the back key goes in the run scene: the screen on top, and whether the key is on.
/// </summary>
public class GameBackClickManage : MonoSingletonBase<GameBackClickManage>
{
	public enum ShowType
	{
		Null,
		Game,
		PauseBox,
		ScoreBox,
		RecordBox,
		ModelBox,
		ShopBox,
		GamePayBox
	}

	public ShowType CurShowType;
	public ShowType PreType;
	public bool AndroidBackKeyEnable;
}
