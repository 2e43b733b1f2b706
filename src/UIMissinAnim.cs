/*
 * Flies a mission icon from a fixed start to a given local position over half a second, then
 * despawns it into the ItemPool pool.
 */
using UnityEngine;
using Holoville.HOTween;
using PathologicalGames;

public class UIMissinAnim : MonoBehaviour {
    SpawnPool itemPool;
    public tk2dSprite icon;
    public void Anim(Vector3 pos,string missionIconSprite)
    {
        if(itemPool ==null) itemPool = PoolManager.Pools["ItemPool"];
        icon.SetSprite(missionIconSprite);
        // Kills any tween still running on this transform so a restart does not compete with it.
        HOTween.Kill(this.transform);
        this.transform.localPosition = new Vector3(0, -160, 0);
        this.gameObject.SetActive(true);
        HOTween.To(this.transform, 0.5f, new TweenParms().Prop("localPosition",pos).OnComplete(Reset));
    }
    private void Reset()
    {
        itemPool.Despawn(this.transform);
    }
}
