using UnityEngine;

/// <summary>
/// Keeps which layer the dialog camera serves: the first dialog or a second one on top of it.
/// </summary>
public class DialogCameraLayerControl : MonoSingletonBase<DialogCameraLayerControl>
{
	public enum DialogEventLayer
	{
		Dialog,
		SecondDialog
	}

	public DialogEventLayer CurEventLayer;

	public void SetEventLayer(DialogEventLayer layer)
	{
		CurEventLayer = layer;
	}
}
