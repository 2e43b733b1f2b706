/*
 * Base for UI boxes with required Init, Show and Hide, and an optional BackOnClick.
 */
using UnityEngine;

public abstract class UIBoxBase : MonoBehaviour {
	
	public UIBoxType preBoxType;

	
	public abstract void Init();
	
	public abstract void Show();
	
	public abstract void Hide();
	
	public virtual void BackOnClick()
	{
	}
}
