using UnityEngine;

public class ProgressBar : MonoBehaviour {

	public tk2dUIMask ProgressMask;//遮罩
	
	public float width = 136;//当前进度条和最大进度条的长度
	public float Height = 20;//高度
	
	#region Custom function
	public void SetProgress (float proportion)
	{
		// The mask covers the unfilled part: width 136 at 0.25 gives a 102 mask.
		float distance = width * Mathf.Clamp01( proportion);
		ProgressMask.size = new Vector2(width - distance,ProgressMask.size.y);
		transform.FindChild("Mask").GetComponent<tk2dUIMask>().Build();
	}
	#endregion 
}
