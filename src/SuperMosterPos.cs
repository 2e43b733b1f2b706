/*
 * The two road sides a super monster can stand on.
 */
using UnityEngine;

public enum SuperMosterPos
{
	RoadLeft,
	RoadRight
}
