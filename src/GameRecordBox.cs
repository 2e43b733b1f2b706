/*
 * Shows the run's score as the best-distance text and, in WuJin mode, a slowly animated copy of
 * the selected model taken from ModelPool. Show and Hide swap the back-key state between this box
 * and the score box and start or stop the falling particles. The close handler returns to
 * ScoreBox. Init must run first to set Instance, which GameStartBox uses to call CreateModel.
 */
using UnityEngine;
using Holoville.HOTween;
using PathologicalGames;

public class GameRecordBox : MonoBehaviour {

    public static GameRecordBox Instance;

    /// <summary>
    /// 模型列表容器
    /// </summary>
    public Transform modelListContainer;
    /// <summary>
    /// 得分界面下落粒子
    /// </summary>
    public ParticleSystem BackgroundPS;

    public tk2dTextMesh BestDistanceText;

    private int selectModelId;

    private Transform modelTran;

   

    /// <summary>
    /// 初始化
    /// </summary>
    public void Init()
    {
        Instance = this;
    }

    /// <summary>
    /// 创建模型
    /// </summary>
    public void CreateModel()
    {
        // Only WuJin mode gets a model; otherwise the container stays empty.
        if (!PlayerData.Instance.IsWuJinGameMode())
        {
            return;
        }
        selectModelId = PlayerData.Instance.GetSelectedModel();
        SpawnPool pool = PoolManager.Pools["ModelPool"];
        // The spawned copy is placed 0.75 below the container, turned 180 degrees and shown at
        // quarter scale. It is marked as a non-playing display model and runs its animation at 0.6
        // speed.
        Transform obj = pool.Spawn(ModelData.Instance.GetPrefabName(selectModelId));

        obj.parent = modelListContainer;
        obj.localPosition = new Vector3(0, -0.75f, 0);
        obj.localRotation = Quaternion.Euler(0f, 180f, 0f);
        obj.localScale = new Vector3(0.25f, 0.25f, 0.25f);
        obj.gameObject.SetActive(true);
        obj.GetComponent<AnimationManager>().isNotPlayingModel = true;
        obj.GetComponent<AnimationManager>().Init();
        obj.GetComponent<AnimationManager>().animationRunSpeed = 0.6f;

        //改变模型层级
        for (int i = 0; i < obj.childCount; i++)
        {
            // Only direct children get the container's layer; deeper descendants keep their own
            // layer.
            obj.GetChild(i).gameObject.layer = modelListContainer.gameObject.layer;
        }
    }
    /// <summary>
    /// 显示记录界面
    /// </summary>
    public void Show()
    {
        GameBackClickManage.Instance.CurShowType = GameBackClickManage.ShowType.RecordBox;
        GameBackClickManage.Instance.PreType = GameBackClickManage.ShowType.Null;


        // The score is truncated to an int, so 1234.9 shows as 1234.
        BestDistanceText.text = ((int)GameData.Instance.ScoreCount).ToString();
        gameObject.SetActive(true);
        {
            BackgroundPS.Play();
        }
    }
    /// <summary>
    /// 隐藏界面
    /// </summary>
    public void Hide()
    {
        // Hiding hands the back key to the score box, which CloseOnClick then shows.
        GameBackClickManage.Instance.CurShowType = GameBackClickManage.ShowType.ScoreBox;
        GameBackClickManage.Instance.PreType = GameBackClickManage.ShowType.Null;
        gameObject.SetActive(false);
        {

            BackgroundPS.Stop();
        }
    }

    /// <summary>
    /// 关闭按钮回调函数
    /// </summary>
    private void CloseOnClick()
    {
        Hide();
        ScoreBox.Instance.Show();
    }

}
