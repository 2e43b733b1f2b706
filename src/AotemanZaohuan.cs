/*
 * A purchase dialog that shows one model's name, icon and price in coin or jewel, and slides in
 * from above and out below with HOTween. Init must run first: it publishes the static Instance and
 * hides the object. Show fills the fields from ModelData and tweens the panel to the centre. The
 * buy handler either charges the player and updates the model's state, or opens GiftBox when funds
 * are short.
 */
using UnityEngine;
using Holoville.HOTween;

public class AotemanZaohuan : MonoBehaviour {

    [HideInInspector]
    public static AotemanZaohuan Instance;

    public tk2dSprite IconSprite;
    public EasyFontTextMesh NameText;
    public tk2dSprite UpdateType;
    public tk2dTextMesh UpdateCount;
    public tk2dSprite GetBtSprite;

    private int aotemanId;
    private string upgradeType;
    private int upgradeCount;



    private float playTime = 0.4f;
    private Vector3 hidePos = new Vector3(0,1000,0);

    public void Init()
    {
        Instance = this;
        this.gameObject.SetActive(false);
    }

    public void Show(int modleId)
    {
        GetBtSprite.SetSprite(PlatformSetting.Instance.GetDiffBuyBtSpriteName());

        UIController.Instance.curBoxType = UIBoxType.AotemanZaohuan;

        EventLayerController.Instance.SetEventLayer(EventLayer.Dialog);

        // Starting 1000 units above centre makes the tween to Vector3.zero drop the panel in from
        // the top.
        transform.localPosition = hidePos;

        InitData(modleId);

        this.gameObject.SetActive(true);

        // This call reads playTime before it is reassigned below, so it uses the value left by the
        // last Show or Hide (0.4 after a Hide).
        BlackBGControl.Instance.ShowBlackBG(30, playTime, 0.5f, EventLayer.Dialog);
        if (QualitySetting.IsHighQuality)
        {
            playTime = 0.5f;
            HOTween.To(transform, playTime, new TweenParms().Prop("localPosition", Vector3.zero).Ease(EaseType.EaseOutElastic, 0.01f));
        }
        else
        {
            playTime = 0.3f;
            HOTween.To(transform, playTime, new TweenParms().Prop("localPosition", Vector3.zero));
        }

    }

    public void Hide()
    {

        UIController.Instance.curBoxType = UIBoxType.ModelBox;

        playTime = 0.4f;
        // Tweening to -hidePos (0,-1000,0) moves the panel out downward, and HideCall deactivates
        // it only once the tween finishes.
        HOTween.To(transform, playTime, new TweenParms().Prop("localPosition", -hidePos).Ease(EaseType.EaseInOutBack).OnComplete(HideCall));

        BlackBGControl.Instance.HideBlackBG(playTime);

        EventLayerController.Instance.SetEventLayer(EventLayer.UI);
    }
    void HideCall()
    {
        this.gameObject.SetActive(false);
    }

    private void InitData(int modelId)
    {
        aotemanId = modelId;
        // ModelData entries are read one above the given id, so id 0 reads entry 1.
        NameText.text = ModelData.Instance.GetName(modelId + 1);
        upgradeType = ModelData.Instance.GetUpgradeType(modelId + 1);
        upgradeCount = ModelData.Instance.GetUpgradeCount(modelId + 1);

        IconSprite.SetSprite(ModelData.Instance.GetPlayerIcon(modelId + 1));
        // An upgrade type other than Coin or Jewel leaves the UpdateType sprite as it was.
        if (upgradeType.CompareTo("Coin") == 0)
        {
            UpdateType.SetSprite("golden");
        }
        else if (upgradeType.CompareTo("Jewel") == 0)
        {
            UpdateType.SetSprite("jewel");
        }

        UpdateCount.text = upgradeCount.ToString();
    }


    private void CloseBtOnClick()
    {
        AudioManger.Instance.PlaySound(AudioManger.SoundName.ButtonClick);
        Hide();
    }

    private void ZhaohuanOnClick()
    {
        AudioManger.Instance.PlaySound(AudioManger.SoundName.ButtonClick);
        if (upgradeType.CompareTo("Coin") == 0)
        {
            // With a price of 500 and 300 coins, GiftBox opens and the method returns with the
            // dialog still open and nothing charged.
            if (upgradeCount > PlayerData.Instance.GetItemNum(PlayerData.ItemType.Coin))
            {
                GiftBox.Instance.Show(PlayerData.ItemType.Coin, false);
                return;
            }
            else
            {
                PlayerData.Instance.ReduceItemNum(PlayerData.ItemType.Coin, upgradeCount);
            }
        }
        else if (upgradeType.CompareTo("Jewel") == 0)
        {
            if (upgradeCount > PlayerData.Instance.GetItemNum(PlayerData.ItemType.Jewel))
            {
                GiftBox.Instance.Show(PlayerData.ItemType.Jewel, false);
                return;
            }
            else
            {
                PlayerData.Instance.ReduceItemNum(PlayerData.ItemType.Jewel, upgradeCount);
            }
        }
        // A type that is neither Coin nor Jewel charges nothing and still closes the dialog and
        // updates the model.
        Hide();

        PlayerData.Instance.UpdateModelState(aotemanId + 1);
    }

}
