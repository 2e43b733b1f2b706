using UnityEngine;
using System.Collections;

/// <summary>
/// Shows the run's mission for a moment before the run starts. The text is a child, so this
/// object stays active and can time it.
/// </summary>
public class ShowMission : MonoBehaviour
{
	public static ShowMission Instance;

	public tk2dTextMesh missionText;

	void Awake()
	{
		Instance = this;
	}

	public void Show()
	{
		missionText.text = GameData.Instance.curMissionType.ToString();
		missionText.gameObject.SetActive(true);
		StartCoroutine(HideLater());
	}

	private IEnumerator HideLater()
	{
		yield return new WaitForSeconds(2.5f);
		missionText.gameObject.SetActive(false);
	}
}
