/*
 * Slides a truck obstacle sideways for half a second of unpaused, in-range time once its item
 * animation plays, and on Reset re-zeroes, un-rotates and re-activates every child.
 */
using UnityEngine;
using System.Collections;
public class TruckObstacle : ObstacleBase
{
    private Vector3 moveDirect;
    private float speed = 7.2f;
    private float moveTime = 0.5f;
    public override void PlayItemAnimation()
    {
        StartCoroutine(Delay());
    }

    IEnumerator Delay()
    {
        moveTime = 0.5f;
        // Trucks at x at or beyond ±1.8 head inward; any other x keeps the previous direction,
        // which starts as the zero vector.
        if (this.transform.localPosition.x <= -1.8f)
        {
            moveDirect = Vector3.right;
        }
        else if (this.transform.localPosition.x >= 1.8f)
        {
            moveDirect = Vector3.left;
        }
        while (moveTime > 0)
        {
            // Movement waits while the truck is more than 30 units ahead of the player or paused;
            // 0.5 s at 7.2 covers 3.6 units.
            while (this.transform.position.z - PlayerController.Instance.transform.position.z > 30 || GameData.Instance.IsPause)
            {
                yield return 0;
            }
            moveTime -= Time.deltaTime;
            this.transform.Translate(moveDirect * speed * Time.deltaTime);
            yield return 0;
        }
    }

    public override void Reset()
    {
        base.Reset();
        for (int i = 0, iMax = this.transform.childCount; i < iMax; i++)
        {
            this.transform.GetChild(i).localPosition = Vector3.zero;
            this.transform.GetChild(i).eulerAngles = Vector3.zero;
            this.transform.GetChild(i).gameObject.SetActive(true);
        }

    }
}
