using UnityEngine;

public static class IDTool
{
	/// <summary>
	/// Model ids are 100 × kind + n, so 203 is kind 2.
	/// </summary>
	public static int GetModleKind(int id)
	{
		return id / 100;
	}
}
