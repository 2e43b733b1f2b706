using UnityEngine;

/// <summary>
/// Keeps which layer of the run scene takes input.
/// </summary>
public class GameEventLayerController : MonoSingletonBase<GameEventLayerController>
{
	public enum EventLayer
	{
		Nothing,
		UI,
		Dialog,
		ThirdDialog
	}

	public EventLayer CurEventLayer;

	public void SetEventLayer(EventLayer layer)
	{
		CurEventLayer = layer;
	}
}
