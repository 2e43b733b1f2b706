/*
 * Runs the opening sequence. In high quality, Init spawns the selected model from ModelPool at
 * zero scale, sets it to its fly animation and brightens its skinned materials. Show plays the
 * opening sound and particles, blocks input and runs ComeOutEffect, which grows and lowers the
 * model over two seconds, then calls Hide and starts the player's run. Hide restores UI input,
 * despawns the model and has GameRecordBox build its own model.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Holoville.HOTween;
using PathologicalGames;

public class GameStartBox : MonoBehaviour {

    public static GameStartBox Instance;

    /// <summary>
    /// 模型列表容器
    /// </summary>
    public Transform modelListContainer;

    /// <summary>
    /// 开始界面开场粒子
    /// </summary>
    public ParticleSystem KaiChangeParticle;

    private int selectModelId;
    private Transform modelTran;
    private SpawnPool modelPool;
    /// <summary>
    /// 初始化
    /// </summary>
    public void Init()
    {
        Instance = this;

        // In low quality Init only creates the record screen's model and returns, leaving
        // modelPool and modelTran unset.
        if (!QualitySetting.IsHighQuality)
        {
            GameRecordBox.Instance.CreateModel();
            return;
        }
        selectModelId = PlayerData.Instance.GetSelectedModel();
        modelPool = PoolManager.Pools["ModelPool"];
        modelTran = modelPool.Spawn(ModelData.Instance.GetPrefabName(selectModelId));

        modelTran.parent = modelListContainer;
        modelTran.localPosition = Vector3.zero;
        modelTran.localRotation = Quaternion.Euler(0, 180, 0);
        modelTran.localScale = Vector3.zero;
        modelTran.gameObject.SetActive(true);
        AnimationManager manage = modelTran.GetComponent<AnimationManager>();
        manage.isNotPlayingModel = true;
        manage.animationState = manage.Fly;
        //改变模型层级
        for (int i = 0; i < modelTran.childCount; i++)
        {
            Transform childTran = modelTran.GetChild(i);
            childTran.gameObject.layer = modelListContainer.gameObject.layer;
            if (childTran.GetComponent<SkinnedMeshRenderer>() != null)
            {
                // The brightness is set on the shared material, so it affects every renderer using
                // that material, not only this copy.
                childTran.GetComponent<SkinnedMeshRenderer>().sharedMaterial.SetFloat("_Brightness", 8.5f);
            }
        }
    }
    /// <summary>
    /// 显示界面
    /// </summary>
    public void Show()
    {
       
            AudioManger.Instance.PlaySound(AudioManger.SoundName.StartEffect);
        

        // The Nothing layer blocks input during the intro; Hide returns it to UI.
        GameEventLayerController.Instance.SetEventLayer(GameEventLayerController.EventLayer.Nothing);
        gameObject.SetActive(true);
        KaiChangeParticle.Play();
        StartCoroutine("ComeOutEffect");
    }
    /// <summary>
    /// 隐藏界面
    /// </summary>

    public void Hide()
    {
        GameEventLayerController.Instance.SetEventLayer(GameEventLayerController.EventLayer.UI);
        gameObject.SetActive(false);
        KaiChangeParticle.Stop();
        GameData.Instance.CurPlayerState = PlayerState.Null;
        // modelPool is set only when Init ran in high quality, so low quality skips the despawn.
        if (modelPool != null)
        {
            modelPool.Despawn(modelTran);
        }
        // CreateModel returns without spawning unless WuJin mode is on.
        GameRecordBox.Instance.CreateModel();
    }


    #region 模型出场动效
    IEnumerator ComeOutEffect()
    {
        modelTran.localPosition = Vector3.zero;
        modelTran.localScale = Vector3.zero;

        yield return new WaitForSeconds(0.2f);
        // Scale goes from 0 to 0.4 and position from 0 to -2.8, linearly over 2 seconds. The
        // matching 2-second wait makes Hide run once the model lands, about 2.2 seconds after
        // Show.
        HOTween.To(modelTran, 2f, new TweenParms().Prop("localScale", new Vector3(0.4f, 0.4f, 0.4f)).Prop("localPosition", new Vector3(0f, -2.8f, 0f)).Ease(EaseType.Linear));

        yield return new WaitForSeconds(2f);
        Hide();
        PlayerController.Instance.StartRun();
    }
    #endregion
}
