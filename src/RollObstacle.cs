/*
 * Lets a rolling player pass this obstacle without the base item handling, counting RollAndJump
 * items instead, and on Reset moves every child back to the local origin.
 */
using UnityEngine;
public class RollObstacle : ObstacleBase
{
    public override void GetItem()
    {
        if (GameData.Instance.CurPlayerState == PlayerState.Roll)
        {
            if (itemType == ItemType.RollAndJump)
                GameData.Instance.XiahuaRollAndJumpCount++;
        }
        else
        {
            base.GetItem();
        }
    }

    public override void Reset()
    {
        base.Reset();
        for (int i = 0, iMax = this.transform.childCount; i < iMax; i++)
        {
            this.transform.GetChild(i).localPosition = Vector3.zero;
        }
    }
}
