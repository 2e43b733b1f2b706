/*
 * Resumes a paused game, either after a 3-2-1 countdown through Show or at once through
 * ResumeGame. Both paths end the same way: the back key is enabled, the GameData pause flag is
 * cleared and input returns to the UI layer.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Holoville.HOTween;

public class GameResumeBox : MonoBehaviour {

    public static GameResumeBox Instance;

    public tk2dSprite NumberText;

    /// <summary>
    /// 初始化
    /// </summary>
    public void Init()
    {
        Instance = this;
    }


    /// <summary>
    /// 显示倒计时界面
    /// </summary>
    public void Show()
    {
        GameEventLayerController.Instance.SetEventLayer(GameEventLayerController.EventLayer.Dialog);
        // The back key is off and input is held at the dialog layer until the countdown ends.
        GameBackClickManage.Instance.AndroidBackKeyEnable = false;
        // Started by name, so StopCoroutine with the same string can cancel it.
        StartCoroutine("StartNumberEffect");
    }

    #region 数字倒计时

    IEnumerator StartNumberEffect()
    {
        yield return new WaitForSeconds(0.2f);
        NumberText.gameObject.SetActive(true);
        // Each number pops from scale one to its current scale over 0.2 seconds. The sound plays
        // 0.2 seconds in, and the number stays 0.6 seconds more, so the whole count takes about
        // 0.2 + 3 × 0.8 = 2.6 seconds.
        int number = 3;
        while (number > 0)
        {
            NumberText.SetSprite(number.ToString());
            HOTween.From(NumberText.transform, 0.2f, new TweenParms().Prop("localScale", Vector3.one));
            yield return new WaitForSeconds(0.2f);
            AudioManger.Instance.PlaySound(AudioManger.SoundName.CountDown);
            yield return new WaitForSeconds(0.6f);
            number--;
        }

        NumberText.gameObject.SetActive(false);
        GameBackClickManage.Instance.AndroidBackKeyEnable = true;
        GameData.Instance.IsPause = false;
        GameEventLayerController.Instance.SetEventLayer(GameEventLayerController.EventLayer.UI);
    }

    /// <summary>
    /// Skips the countdown; GamePayBox calls it when closing the in-level gift.
    /// </summary>
    public void ResumeGame()
    {

        GameBackClickManage.Instance.AndroidBackKeyEnable = true;
        GameData.Instance.IsPause = false;
        GameEventLayerController.Instance.SetEventLayer(GameEventLayerController.EventLayer.UI);
    }

    #endregion
}
