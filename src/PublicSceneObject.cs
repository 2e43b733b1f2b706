using UnityEngine;

/// <summary>
/// One in each scene. Turns the back key (Escape) into AndroidBackKeyEvent while
/// IsReceiveAndroidBackKeyEvent is true.
/// </summary>
public class PublicSceneObject : MonoBehaviour
{
	public static bool IsReceiveAndroidBackKeyEvent = true;

	public static event System.Action AndroidBackKeyEvent;

	void Update()
	{
		if(IsReceiveAndroidBackKeyEvent && Input.GetKeyDown(KeyCode.Escape) && AndroidBackKeyEvent != null)
		{
			AndroidBackKeyEvent();
		}
	}
}
