using UnityEngine;

/// <summary>
/// Keeps which layer of the menu scene takes input: the UI or one of the dialog layers.
/// </summary>
public class EventLayerController : MonoSingletonBase<EventLayerController>
{
	public EventLayer CurEventLayer;

	public void SetEventLayer(EventLayer layer)
	{
		CurEventLayer = layer;
	}
}
