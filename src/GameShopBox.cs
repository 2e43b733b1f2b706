/*
 * A shop dialog built from six ShopItem copies of the GameShopItem resource, each filled from
 * ShopData by its 1-based id. Show raises input to the third dialog layer, darkens the background
 * and slides the panel in. Hide and the close and back buttons tell UIController the box is
 * hidden, fade the background and slide the panel out. HideCall then deactivates it and returns
 * input to the UI layer. SetBackType records which box opened the shop.
 */
using UnityEngine;
using Holoville.HOTween;

public class GameShopBox : UIBoxBase {

    public static GameShopBox Instance;

    /// <summary>
    /// 购买物品挂载点
    /// </summary>
    public Transform ItemContainerTran;

    /// <summary>
    /// 提示文本
    /// </summary>
    public EasyFontTextMesh HintText;

    /// <summary>
    /// The box that opened the shop; Init resets it to ShopBox.
    /// </summary>
    [HideInInspector]
    public UIBoxType BackType;


    /// <summary>
    /// 商品预制
    /// </summary>
    private Object ShopItemObj;
    /// <summary>
    /// 商品节点
    /// </summary>
    private Transform ShopItemTran;
    /// <summary>
    /// 商品脚本
    /// </summary>
    private ShopItem ShopItemScript;

    private int itemIndex;


    /// <summary>
    /// The tween length set by the last enter or exit animation. Hide passes the value EnterAnim
    /// left (0.5 or 0.3) to the background fade before QuitAnim sets 0.3.
    /// </summary>
    private float playTime = 0.4f;
    /// <summary>
    /// Start point of the enter slide; the exit slides to its negation, 800 below.
    /// </summary>
    private Vector3 hidePos = new Vector3(0f, 800f, 0f);


    /// <summary>
    /// 初始化
    /// </summary>
    public override void Init()
    {
        Instance = this;

        // The prefab loads only once, but each Init call still creates six new items.
        if (ShopItemObj == null)
        {
            ShopItemObj = Resources.Load("UIScene/GameShopItem");
        }
        for (int i = 1; i <= 6; i++)
        {
            ShopItemTran = ((GameObject)Instantiate(ShopItemObj)).transform;
            ShopItemTran.parent = ItemContainerTran;
            ShopItemTran.name = "Item" + i;
            // Two rows of three, 120 apart: items 1 to 3 sit at x -120, 0 and 120 on y 68, and
            // items 4 to 6 at the same x on y -153.
            if (i < 4)
            {
                ShopItemTran.localPosition = new Vector3(120 * (i - 2), 68, 0);
            }
            else
            {
                ShopItemTran.localPosition = new Vector3(120 * (i - 5), -153, 0);
            }

            ShopItemScript = ShopItemTran.GetComponent<ShopItem>();
            // The item id and every ShopData lookup share the same index i.
            ShopItemScript.ItemId = i;
            ShopItemScript.SetBuyType(ShopData.Instance.GetBuyType(i));
            ShopItemScript.SetGiftType(ShopData.Instance.GetGiftType(i));
            ShopItemScript.SetNumberText(
            ShopData.Instance.GetBuyCount(i),
            ShopData.Instance.GetGiftCount(i),
            ShopData.Instance.GetBuyIconName(i),
            ShopData.Instance.GetGiftIconName(i)
            );
            ShopItemScript.SetDiscountText(ShopData.Instance.GetDiscountText(i));
            ShopItemScript.SetBuyButtonText(ShopData.Instance.GetCost(i));
            ShopItemScript.SetIconSprite(ShopData.Instance.GetIconSpriteName(i));

            ShopItemScript.SetPayCodeIndex(ShopData.Instance.GetPayCodeIndex(i));
        }

        BackType = UIBoxType.ShopBox;
        HintText.text = PayTipsData.Instance.GetContent(4);
    }

    public void CloseOnClick()
    {
        AudioManger.Instance.PlaySound(AudioManger.SoundName.CloseBtClick);
        Hide();
    }


    /// <summary>
    /// 隐藏
    /// </summary>
    public override void Hide()
    {
        GameBackClickManage.Instance.CurShowType = GameBackClickManage.ShowType.ModelBox;
        UIController.Instance.Hide(UIBoxType.ShopBox);
        BlackBGControl.Instance.HideBlackBG(playTime);
        QuitAnim();
    }

    /// <summary>
    /// 回退按钮
    /// </summary>
    public override void BackOnClick()
    {
        Hide();
    }

    /// <summary>
    /// 显示
    /// </summary>
    public override void Show()
    {
        GameBackClickManage.Instance.CurShowType = GameBackClickManage.ShowType.ShopBox;

        GameEventLayerController.Instance.SetEventLayer(GameEventLayerController.EventLayer.ThirdDialog);
        gameObject.SetActive(true);
        BlackBGControl.Instance.ShowBlackBG(80, playTime, 0.5f, EventLayer.ThirdDialog);
        EnterAnim();
    }

    public void SetBackType(UIBoxType backType)
    {
        BackType = backType;
        // Only other boxes are recorded as the shop's previous box in UIController, so the shop
        // never points back to itself.
        if (backType != UIBoxType.ShopBox)
        {
            UIController.Instance.shopBox.preBoxType = backType;
        }
    }

    #region 界面动效

    /// <summary>
    /// 进入动效
    /// </summary>
    private void EnterAnim()
    {
        transform.localPosition = hidePos;
        // High quality uses an elastic ease over 0.5 seconds, otherwise back easing over 0.3
        // seconds. Both tween world position, not local position, to zero.
        if (QualitySetting.IsHighQuality)
        {
            playTime = 0.5f;
            HOTween.To(transform, playTime, new TweenParms().Prop("position", Vector3.zero).Ease(EaseType.EaseOutElastic, 0.001f));
        }
        else
        {
            playTime = 0.3f;
            HOTween.To(transform, playTime, new TweenParms().Prop("position", Vector3.zero).Ease(EaseType.EaseInOutBack));
        }
    }
    private void HideCall()
    {

        gameObject.SetActive(false);
        GameEventLayerController.Instance.SetEventLayer(GameEventLayerController.EventLayer.UI);
    }
    /// <summary>
    /// 退出动效
    /// </summary>
    private void QuitAnim()
    {
        playTime = 0.3f;
        // On completion HideCall deactivates the box and restores the UI layer.
        HOTween.To(transform, playTime, new TweenParms().Prop("position", -hidePos).Ease(EaseType.EaseInOutBack).OnComplete(HideCall));
    }
    #endregion



}
