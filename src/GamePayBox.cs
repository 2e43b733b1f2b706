/*
 * Shows a discount gift panel either as an in-level gift (Show with true) or after a level's score
 * screen (Show with false), fills its item slots from a '|'-separated 'id=count' gift string, and
 * runs the purchase. Show picks the gift type and sets the back-key state, and InitDiscountGift
 * and SetNomalDiscountGiftItem fill the panel. The button handlers lead into BuyDisountGift, whose
 * callback grants the items, saves, plays the effect and calls Hide. IsGuanqiaLibao and
 * ClickGetGift are set by Show and the get buttons, and they decide what Hide, HideCall and the
 * close handlers restore. Init must run before Show so that Instance is set.
 */
using UnityEngine;
using Holoville.HOTween;

public class GamePayBox : MonoBehaviour
{

    /// <summary>
    /// Set by Init; BackOnClick reads its own mode flag through it.
    /// </summary>
    public static GamePayBox Instance;

    /// <summary>
    /// 优惠礼包界面
    /// </summary>
    public GameObject DiscountGiftBox;

    /// <summary>
    /// 退出确认界面
    /// </summary>
    public GameObject QuitSureBox;

    /// <summary>
    /// 购物车按钮
    /// </summary>
    public tk2dSprite GetBtSprite;

    /// <summary>
    /// Set only by InitDiscountGift; BuyDisountGift and its callback read it to pick the price, pay
    /// id, gift string and effect.
    /// </summary>
    [HideInInspector]
    public GamePayGiftData.GamePayGiftType GiftType;

    /// <summary>
    /// True once a get or buy button is pressed, which keeps Hide from restoring the UI event layer
    /// or setting the score box flag. Reset to false at each Show.
    /// </summary>
    private bool ClickGetGift = false; //点击领取礼包按钮

    
	/// <summary>
	/// 优惠界面溢彩
	/// </summary>
	public ParticleSystem DiscountKuiZengPS;


    /// <summary>
    /// 优惠礼包的道具挂载点
    /// </summary>
    public Transform GiftItem;

    /// <summary>
    /// 优惠礼包标题
    /// </summary>
    public tk2dSprite TitleNameSprite;

    /// <summary>
    /// 根据锁定条件变化的提示信息Text
    /// </summary>
    public EasyFontTextMesh DiscountGiftHintText;

    /// <summary>
    /// 优惠礼包购买后的特效
    /// </summary>
    public DiscountGiftEffect discountGiftEffect;


    /// <summary>
    /// True for the in-level gift and false for the score-screen gift; decides which bought flag is
    /// saved and what Hide, HideCall and the close buttons restore.
    /// </summary>
    private bool IsGuanqiaLibao;


    /// <summary>
    /// Duration passed to ShowBlackBG in the score-screen branch of Hide.
    /// </summary>
    private float playTime = 0.4f;
    /// <summary>
    /// Local position the panel is moved to before it scales in.
    /// </summary>
    private Vector3 hidePos = new Vector3(0f, 35f, 0f);


    /// <summary>
    /// Slot positions for up to five items, centre first and then pairs outward, so three items sit
    /// at x 0, -70 and 70. Gift entry i-1 uses slot i.
    /// </summary>
    private Vector3[] ItemPosArr = new Vector3[]
    {
        new Vector3(0,93,0),
        new Vector3(-70,93,0),new Vector3(70,93,0),
        new Vector3(-140,93,0),new Vector3(140,93,0)
    };

    /// <summary>
    /// Number of entries in the current gift string; the slots above it, up to 5, are hidden.
    /// </summary>
    private int ItemCount = 0;
    
    /// <summary>
    /// 初始化
    /// </summary>
    public void Init()
    {
        Instance = this;
        // Defaults to in-level mode until Show overwrites it.
        IsGuanqiaLibao = true;
    }

    /// <summary>
    /// 显示优惠礼包界面
    /// </summary>
    public void Show(bool isGuangQiaLibao = false)
    {
        AudioManger.Instance.PlaySound(AudioManger.SoundName.Gift);

        // The button sprite name comes from the platform setting.
        GetBtSprite.SetSprite(PlatformSetting.Instance.GetDiffBuyBtSpriteName());
        ClickGetGift = false;


        IsGuanqiaLibao = isGuangQiaLibao;
        int curLevelId = PlayerData.Instance.GetSelectedLevel();

        // Score-screen path: the gift appears only when the level is marked for an end-of-level
        // gift and the score gift state reads 0. Otherwise the back-key state is cleared, the
        // score box is flagged, and the method returns before anything is shown.
        if (!isGuangQiaLibao)
        {
            if (LevelData.Instance.GetIsShowEndLevelGfit(curLevelId) && PlayerData.Instance.GetEveryLevelScoreLiBaoSate() == 0)
            {
                InitDiscountGift(GamePayGiftData.GamePayGiftType.MiChang);
                GameBackClickManage.Instance.CurShowType = GameBackClickManage.ShowType.GamePayBox;
                GameBackClickManage.Instance.PreType = GameBackClickManage.ShowType.Null;
            }
            else
            {
                GameBackClickManage.Instance.CurShowType = GameBackClickManage.ShowType.Null;
                GameBackClickManage.Instance.PreType = GameBackClickManage.ShowType.Null;
                ScoreBox.Instance.payBoxHide = true;
                return;
            }
        }
        else
        {
            GameBackClickManage.Instance.CurShowType = GameBackClickManage.ShowType.GamePayBox;
            GameBackClickManage.Instance.PreType = GameBackClickManage.ShowType.Null;

            // In-level path: level 2 always gets the free gift, and other levels get the paid gift
            // only when the level data allows it. If neither holds, InitDiscountGift is skipped,
            // so GiftType and the slots keep their previous values.
            if (curLevelId == 2)
            {
                InitDiscountGift(GamePayGiftData.GamePayGiftType.FreeKuiZheng);

            }
            else if (LevelData.Instance.GetIsShowLevelGift(curLevelId))
            {
                InitDiscountGift(GamePayGiftData.GamePayGiftType.PayKuiZheng);
            }

            // Raises input to the dialog layer; Hide lowers it again unless a get button was
            // pressed.
            GameEventLayerController.Instance.SetEventLayer(GameEventLayerController.EventLayer.Dialog);
        }

        ScoreBox.Instance.SetButtonDisable();
        
        BlackBGControl.Instance.ShowBlackBG(40, 0.5f, 0.5f, EventLayer.UI);
        
        // Position is reset and scale starts at zero so each Show pops in over 0.3 seconds. High
        // quality adds an overshooting ease.
        DiscountGiftBox.transform.localPosition = hidePos;
        gameObject.SetActive(true);

        if (QualitySetting.IsHighQuality)
        {
            DiscountGiftBox.transform.localScale = Vector3.zero;
            HOTween.To(DiscountGiftBox.transform, 0.3f, new TweenParms().Prop("localScale", Vector3.one).Ease(EaseType.EaseOutBack));
        }
        else
        {
            DiscountGiftBox.transform.localScale = Vector3.zero;
            HOTween.To(DiscountGiftBox.transform, 0.3f, new TweenParms().Prop("localScale", Vector3.one));
        }
    } 







    /// <summary>
    /// 隐藏优惠礼包界面
    /// </summary>
    public void Hide()
    {
        // In-level mode removes the black background at once and, unless a purchase was started,
        // returns input to the UI layer. Score-screen mode calls ShowBlackBG instead and flags the
        // score box when no purchase was started. Both then shrink the panel over 0.2 seconds and
        // finish in HideCall.
        if (IsGuanqiaLibao)
        {
            BlackBGControl.Instance.HideBlackBG(0f);
            if (!ClickGetGift)
            {
                GameEventLayerController.Instance.SetEventLayer(GameEventLayerController.EventLayer.UI);
    


            }
        }
        else
        {
            BlackBGControl.Instance.ShowBlackBG(30, playTime, 0.5f, EventLayer.UI);
            if (!ClickGetGift)
            {
               
                {
                    ScoreBox.Instance.payBoxHide = true;
                }
            }
        }

        HOTween.To(DiscountGiftBox.transform, 0.2f, new TweenParms().Prop("localScale", Vector3.zero).OnComplete(HideCall));
    }

    private void HideCall()
    {
        // Stops the firework loop that InitDiscountGift starts in high quality. The back-key state
        // then goes to Game with PauseBox as the previous type for the in-level gift, and is
        // cleared otherwise.
        AudioManger.Instance.StopSound(AudioManger.SoundName.FireWorkLoop);
        if (IsGuanqiaLibao)
        {
            GameBackClickManage.Instance.CurShowType = GameBackClickManage.ShowType.Game;
            GameBackClickManage.Instance.PreType = GameBackClickManage.ShowType.PauseBox;
        }
        else
        {
            GameBackClickManage.Instance.CurShowType = GameBackClickManage.ShowType.Null;
            GameBackClickManage.Instance.PreType = GameBackClickManage.ShowType.Null;
        }
        // Only the inner panel is deactivated; this object stays active.
        DiscountGiftBox.SetActive(false);
    }

    private void InitDiscountGift(GamePayGiftData.GamePayGiftType type)
    {
        this.GiftType = type;
        // High quality pauses the music and plays the looping firework sound with the particles.
        // The close handlers unpause the music and HideCall stops the loop.
        if (QualitySetting.IsHighQuality)
        {
            AudioManger.Instance.PauseMusic();
            AudioManger.Instance.PlaySound(AudioManger.SoundName.FireWorkLoop);
            DiscountKuiZengPS.gameObject.SetActive(true);
            DiscountKuiZengPS.Play();
        }
        else
        {
            DiscountKuiZengPS.gameObject.SetActive(false);
        }
        DiscountGiftBox.SetActive(true);

        // The hint text is the price string for this gift type.
        DiscountGiftHintText.text = GamePayGiftData.Instance.GetPrice(this.GiftType);//根据解锁条件变化的提示信息
        SetNomalDiscountGiftItem();//初始化Item
    }

    private void SetNomalDiscountGiftItem()
    {
        TitleNameSprite.SetSprite(GamePayGiftData.Instance.GetTitleSpriteName(this.GiftType));

        string giftStr = GamePayGiftData.Instance.GetGiftStr(this.GiftType);
        // Entries are split by '|', and each one is 'awardId=count'. For example, '3=5|7=2' gives
        // Item1 award 3's icon with 'X5' and Item2 award 7's icon with 'X2', and hides Item3 to
        // Item5.
        string[] giftArr = giftStr.Split('|');


        // At most five entries fit, since ItemPosArr and the children Item1 to Item5 bound the
        // loop.
        ItemCount = giftArr.Length;
        for (int i = 1; i <= ItemCount; i++)
        { 
            string[] arr = giftArr[i - 1].Split('=');

            string iconName = AwardData.Instance.GetIcon(int.Parse(arr[0]));
            string itemCount = arr[1];

            GiftItem.FindChild("Item"+i).gameObject.SetActive(true);
            GiftItem.FindChild("Item" + i).localPosition = ItemPosArr[i-1];
            GiftItem.FindChild("Item" + i).GetComponent<tk2dSprite>().SetSprite(iconName);
            GiftItem.FindChild("Item" + i).FindChild("Count").GetComponent<tk2dTextMesh>().text = "X" + itemCount;


            // The purchase effect's matching children get the same icon and count, so the effect
            // shows what was bought.
            discountGiftEffect.transform.FindChild("Item"+i).GetComponent<tk2dSprite>().SetSprite(iconName);
            discountGiftEffect.transform.FindChild("Item" + i).FindChild("Count").GetComponent<tk2dTextMesh>().text = "X" + itemCount;
        }

        for (int i = ItemCount + 1; i <= 5; i++)
        {
            GiftItem.FindChild("Item" + i).gameObject.SetActive(false);
        }
    }


    /// <summary>
    /// 购买优惠礼包
    /// </summary>
    private void BuyDisountGift()
    {
        // The free gift skips payment, calls the success callback directly and then marks the
        // level gift as taken. Every other type goes to the pay manager with its pay id, which
        // later calls BuyDisountGiftCall with a result string.
        if (this.GiftType == GamePayGiftData.GamePayGiftType.FreeKuiZheng)
        {
            BuyDisountGiftCall("Success");
            PlayerData.Instance.SetGuanqiaLibaoState(true);
            return;
        }

        int iapId = GamePayGiftData.Instance.GetPayId(this.GiftType);
        PayBuild.PayBuildPayManage.Instance.Pay(iapId, new PayBuild.PayBuildPayManage.PayCallBack(BuyDisountGiftCall));
    }
    /// <summary>
    /// 购买优惠礼包回掉
    /// </summary>
    /// <param name="result"></param>
    private void BuyDisountGiftCall(string result)
    {
		// Any result other than exactly "Success" returns here and grants nothing.
		if (result.CompareTo("Success") != 0)
        {
            Debug.Log("Buy Discount Gift Fail");
            return;
        }

		AudioManger.Instance.PlaySound(AudioManger.SoundName.Magnet);

        //设置状态
        if (IsGuanqiaLibao)
        {
            // The in-level gift and the score-screen gift each keep their own bought flag; the
            // score flag is the one Show checks for 0.
            PlayerData.Instance.SetEveryLevelLiBaoSate(true);
        }
        else
        {
            PlayerData.Instance.SetEveryLevelScoreLiBaoSate(true);
        }
        PlayerData.Instance.SaveData();

        //根据类型播放购买成功后的动画效果

        string giftStr = GamePayGiftData.Instance.GetGiftStr(this.GiftType);
        string[] giftArr = giftStr.Split('|');
        // Grants each entry: the award id maps to an item type, and the count is parsed from the
        // text after '='.
        for (int i = 1; i <= giftArr.Length; i++)
        {
            string[] arr = giftArr[i - 1].Split('=');
            int itemNum = int.Parse(arr[1]);
            string itemType = AwardData.Instance.GetItemType(int.Parse(arr[0]));

            PlayerData.Instance.AddItemNum(itemType, itemNum);
        }

        // The back key stays disabled while the effect plays. The effect receives the gift type as
        // an int and the mode flag.
        GameBackClickManage.Instance.AndroidBackKeyEnable = false;
        discountGiftEffect.ShowDiscountGiftEffect((int)this.GiftType, IsGuanqiaLibao);
        Hide();
        // The event label is the gift type's int value minus 2, and the player's current jewel
        // count is attached.
        CollectInfoEvent.SendEventWithCount(
            CollectInfoEvent.EventType.Purchase_light_,
            ((int)this.GiftType - 2).ToString(),
            new string[] { "购买的宝石数：", PlayerData.Instance.GetItemNum(PlayerData.ItemType.Jewel).ToString() }
            );
    }

    /// <summary>
    /// 回退按钮
    /// </summary>
    public void BackOnClick()
    {
        // For the in-level gift on levels 1 and 2, back starts the purchase instead of closing.
        // ClickGetGift stays false, so Hide still restores the UI layer after a successful buy.
        if (IsGuanqiaLibao)
        {

            if (PlayerData.Instance.GetSelectedLevel() == 1 || PlayerData.Instance.GetSelectedLevel() ==2)
            {
                BuyDisountGift();
                return;
            }
        }

        // Otherwise the music resumes and the score box is flagged. For the in-level gift,
        // ResumeGame unpauses at once without a countdown.
        AudioManger.Instance.UnPauseMusic();

        ScoreBox.Instance.payBoxHide = true;
        if (Instance.IsGuanqiaLibao) //关卡礼包才执行倒计时
        {
            GameResumeBox.Instance.ResumeGame();
        }
            Hide();
    }

    /// <summary>
    /// 关闭优惠礼包界面按钮回调
    /// </summary>
    private void CloseBtOnClick()
    {
        // Same routing as BackOnClick, but it adds a close click sound and resumes the game after
        // Hide.
        if (IsGuanqiaLibao)
        {

            if (PlayerData.Instance.GetSelectedLevel() == 1 || PlayerData.Instance.GetSelectedLevel() == 2)
            {
                BuyDisountGift();
                return;
            }
        }


        AudioManger.Instance.PlaySound(AudioManger.SoundName.CloseBtClick);
        AudioManger.Instance.UnPauseMusic();

        ScoreBox.Instance.payBoxHide = true;
        Hide();

        if (IsGuanqiaLibao)
        {
            GameResumeBox.Instance.ResumeGame();
        }

    }

	/// <summary>
	/// 点击优惠界面领取宝箱
	/// </summary>
	private void GetDiscountGfitOnClick()
    {
        AudioManger.Instance.PlaySound(AudioManger.SoundName.CashMachine);
        // Set before buying so that Hide leaves the event layer and score box flag to the purchase
        // path.
        ClickGetGift = true;       
        BuyDisountGift();
    }

    /// <summary>
    /// 购买按钮回调函数
    /// </summary>
    private void GetBtOnClick()
    {
        AudioManger.Instance.PlaySound(AudioManger.SoundName.CashMachine);

        // Slides the quit-confirm box up 800 units and deactivates it when done, then buys as
        // GetDiscountGfitOnClick does.
        HOTween.To(QuitSureBox.transform, 0.15f, new TweenParms().Prop("localPosition", new Vector3(0, 800, 0)).Ease(EaseType.EaseInBack).OnComplete(HideQuitSureBox));
        
        ClickGetGift = true;        
        BuyDisountGift();

    }
    /// <summary>
    /// 退出确认界面退出按钮回调函数
    /// </summary>
    private void QuitBtOnClick()
    {
        // Dismisses the confirm box and closes the panel without buying. After Hide, the black
        // background is hidden over 0.15 seconds.
        HOTween.To(QuitSureBox.transform, 0.15f, new TweenParms().Prop("localPosition", new Vector3(0, 800, 0)).Ease(EaseType.EaseInBack).OnComplete(HideQuitSureBox));
        AudioManger.Instance.UnPauseMusic();

        ScoreBox.Instance.payBoxHide = true;
        Hide();
        BlackBGControl.Instance.HideBlackBG(0.15f);

        if (IsGuanqiaLibao)
        {
            GameResumeBox.Instance.ResumeGame();
        }
    }

    private void HideQuitSureBox()
    {
        QuitSureBox.SetActive(false);
    }
    
}
