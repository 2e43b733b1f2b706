using UnityEngine;
using System.Collections;

/// <summary>
/// The dimming background behind dialogs. Its sprite is a child, so this object stays active and
/// can run the fades.
/// </summary>
public class BlackBGControl : MonoBehaviour
{
	public static BlackBGControl Instance;

	public tk2dSprite BlackBG;

	public EventLayer Layer;

	void Awake()
	{
		Instance = this;
	}

	/// <summary>
	/// Shows the background at z = depth and fades it to alpha over time seconds. A later Show or
	/// Hide replaces a fade still running.
	/// </summary>
	public void ShowBlackBG(int depth, float time, float alpha, EventLayer layer)
	{
		Layer = layer;
		Vector3 pos = BlackBG.transform.localPosition;
		BlackBG.transform.localPosition = new Vector3(pos.x, pos.y, depth);
		if(!BlackBG.gameObject.activeSelf)
		{
			SetAlpha(0);
			BlackBG.gameObject.SetActive(true);
		}
		StopAllCoroutines();
		StartCoroutine(Fade(alpha, time, false));
	}

	/// <summary>
	/// Fades the background out over time seconds, then deactivates it.
	/// </summary>
	public void HideBlackBG(float time)
	{
		StopAllCoroutines();
		StartCoroutine(Fade(0, time, true));
	}

	IEnumerator Fade(float alpha, float time, bool hideAtEnd)
	{
		float from = BlackBG.color.a;
		float t = 0;
		while(t < time)
		{
			SetAlpha(from + (alpha - from) * t / time);
			yield return null;
			t += Time.deltaTime;
		}
		SetAlpha(alpha);
		if(hideAtEnd)
		{
			BlackBG.gameObject.SetActive(false);
		}
	}

	void SetAlpha(float alpha)
	{
		Color c = BlackBG.color;
		BlackBG.color = new Color(c.r, c.g, c.b, alpha);
	}
}
