using UnityEngine;

/// <summary>
/// The channel the game is built for. Some screens differ by channel, such as the buy button.
/// </summary>
public class PlatformSetting : MonoSingletonBase<PlatformSetting>
{
	public enum ChannelTypes
	{
		Default,
		H4399
	}

	public ChannelTypes ChannelType = ChannelTypes.Default;

	public string GetDiffBuyBtSpriteName()
	{
		if(ChannelType == ChannelTypes.H4399)
		{
			return "BuyBt_4399";
		}
		return "BuyBt";
	}
}
