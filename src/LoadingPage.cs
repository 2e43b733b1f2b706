using UnityEngine;
using System.Collections;

/// <summary>
/// The loading page (prefab UIScene/LoadingPage). It lives across scenes and covers a scene load.
/// </summary>
public class LoadingPage : MonoBehaviour
{
	public static LoadingPage Instance;

	void Awake()
	{
		Instance = this;
		DontDestroyOnLoad(gameObject);
	}

	void OnEnable()
	{
		StartCoroutine(HideLater());
	}

	/// <summary>
	/// A load finishes before the next frame, so one frame on the new scene is there.
	/// </summary>
	private IEnumerator HideLater()
	{
		yield return 0;
		gameObject.SetActive(false);
	}

	public void LoadScene(string name)
	{
		gameObject.SetActive(true);
		Application.LoadLevel(name);
	}
}
