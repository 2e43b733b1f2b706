/*
 * Holds one process-wide quality switch, which starts at high quality.
 */
using UnityEngine;

public class QualitySetting
{
	public static bool IsHighQuality = true;
}
