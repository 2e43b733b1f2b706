using UnityEngine;

/// <summary>
/// The one-key full level box. The back key reaches it only to close its second confirmation.
/// </summary>
public class OneKeyFullLevelBox : MonoBehaviour
{
	public static OneKeyFullLevelBox Instance;

	public GameObject SecondSureBox;

	void Awake()
	{
		Instance = this;
	}

	public void HideSecondSure()
	{
		SecondSureBox.SetActive(false);
	}
}
