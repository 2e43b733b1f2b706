/*
 * Drives the menu scene through Play.Load and Play.Do command strings, then checks UIController's
 * top box, which boxes are active, PlayerData and PlayerPrefs values, and the two audio sources
 * after each step. Every test but the data-table one begins with Play.Load, so it gets a fresh
 * engine, a save folder of its own, a "Fail" payment answer and Random seeded with 1. A test that
 * needs a different save passes lines to Load or sets items on PlayerData. All tests share the
 * Game collection and so run one at a time over the static singletons. Several tests end by
 * requiring EngineHost.Exceptions to be empty, so no exception may be recorded during their steps.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>
/// The menu scene (UIScene): its start, dialogs, settings, wheel, summon and shop, and the data
/// tables they read.
/// </summary>
[Collection("Game")]
public class MenuTests
{
    private static UIController UI { get { return UIController.Instance; } }
    private static PlayerData Save { get { return PlayerData.Instance; } }
    /// <summary>
    /// curBoxType is read as the box on top, which is the box the back-key tests expect to close
    /// next.
    /// </summary>
    private static UIBoxType Top { get { return UIController.Instance.curBoxType; } }
    /// <summary>
    /// Sound is the AudioSource on the AudioManger object itself, and Music is a second source held
    /// in a private field.
    /// </summary>
    private static AudioSource Sound { get { return AudioManger.Instance.GetComponent<AudioSource>(); } }
    private static AudioSource Music
    {
        // The field is private, so it is read through reflection; if it is renamed, GetField
        // returns null and every use of Music throws NullReferenceException.
        get { return (AudioSource)typeof(AudioManger).GetField("musicSource", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(AudioManger.Instance); }
    }

    [Fact]
    public void MenuStartsWithEveryBoxAndTheLoadingPageOnlyOnce()
    {
        Play.Load("UIScene");
        LoadingPage page = LoadingPage.Instance;
        Assert.True(page != null && page.gameObject.activeSelf);
        Assert.True(SettingBoxControl.Instance != null && GiftBox.Instance != null);
        Assert.True(ActivityCenterControl.Instance != null && AotemanZaohuan.Instance != null);
        // The shop's item container already holds its six items right after load, before the shop
        // has ever been shown.
        Assert.Equal(6, GameShopBox.Instance.ItemContainerTran.childCount);
        Assert.Equal(UIBoxType.MainInterface, Top);

        // A second load of UIScene, without Play.Load, keeps the engine; Assert.Same requires the
        // very same LoadingPage object afterwards, not a new one.
        EngineHost.LoadScene("UIScene");
        Assert.Same(page, LoadingPage.Instance);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void BackKeyClosesTheBoxOnTop()
    {
        Play.Load("UIScene");
        // Opening the settings over the model box records ModelBox as their preBoxType, the box
        // that back is expected to return to.
        Play.Do("show ModelBox", "show SettingBox");
        Assert.Equal(UIBoxType.ModelBox, UI.settingBox.preBoxType);
        // The half-second wait comes before the check that the settings box is inactive, so the
        // test allows its hiding to take up to that long.
        Play.Do("back", "wait 0.5");
        Assert.Equal(UIBoxType.ModelBox, Top);
        Assert.False(UI.settingBox.gameObject.activeSelf);

        // About, opened from the settings, returns to what was under the settings.
        Play.Do("show SettingBox", "wait 0.6", "click SettingBox AboutUsOnClick");
        Assert.Equal(UIBoxType.AboutUsBox, Top);
        Play.Do("back");
        Assert.Equal(UIBoxType.ModelBox, Top);
        Assert.False(UI.aboutUsBox.gameObject.activeSelf);

        // The trailing number goes with the click; in SummonShowsTheNextEntryPaysAndUnlocks, 101
        // makes the summon box show entry 102.
        Play.Do("click ModelBox ZhaohuanBtOnClick 100");
        Assert.Equal(UIBoxType.AotemanZaohuan, Top);
        Play.Do("back", "wait 0.5");
        Assert.Equal(UIBoxType.ModelBox, Top);
        Assert.False(AotemanZaohuan.Instance.gameObject.activeSelf);

        // The model box goes back to the main interface, which puts the money box away.
        Play.Do("back");
        Assert.Equal(UIBoxType.MainInterface, Top);
        Assert.False(UI.modelBox.gameObject.activeSelf);
        Assert.False(UI.moneyBox.gameObject.activeSelf);

        // Opening the wheel from the activity center hides the activity center, and backing out of
        // the wheel shows it again.
        Play.Do("show ActivityCenterBox", "click ActivityCenterBox TurnplateBtOnClick");
        Assert.Equal(UIBoxType.NewTurnplateBox, Top);
        Assert.False(UI.activityCenterBox.gameObject.activeSelf);
        Play.Do("back", "wait 0.5");
        Assert.Equal(UIBoxType.ActivityCenterBox, Top);
        Assert.False(UI.newTurnplateBox.gameObject.activeSelf);
        Assert.True(UI.activityCenterBox.gameObject.activeSelf);
        Play.Do("back");
        Assert.Equal(UIBoxType.MainInterface, Top);
        Assert.False(UI.activityCenterBox.gameObject.activeSelf);

        // Back on the main interface asks to quit, over it; back again stays in the game.
        Play.Do("back");
        Assert.Equal(UIBoxType.QuitGameBox, Top);
        // The quit box opens on top of the main interface, and both stay active together.
        Assert.True(UI.quitGameBox.gameObject.activeSelf && UI.mainInterface.gameObject.activeSelf);
        Play.Do("back");
        Assert.Equal(UIBoxType.MainInterface, Top);
        Assert.False(UI.quitGameBox.gameObject.activeSelf);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void SettingsTogglesAreSavedAndObeyed()
    {
        Play.Load("UIScene");
        // The about text is compared verbatim, including both newlines.
        Assert.Equal("A simple endless runner.\nVersion 1.0\nThank you for playing.", SettingBoxControl.Instance.aboutUsText.text);
        Assert.Equal("UIBackground", Music.clip.name);
        Assert.True(Music.isPlaying);
        // Sound is clicked once (off) and music three times (off, on, off), so the states end with
        // both off.
        Play.Do("show SettingBox", "click SettingBox SoundBtOnClick", "click SettingBox MusicBtOnClick");
        Assert.False(Music.isPlaying);
        Play.Do("click SettingBox MusicBtOnClick");
        Assert.True(Music.isPlaying);
        Play.Do("click SettingBox MusicBtOnClick");
        Assert.False(Save.GetSoundState());
        Assert.False(Save.GetMusicState());
        // With sound off, PlaySound leaves the sound source with no clip and not playing.
        AudioManger.Instance.PlaySound(AudioManger.SoundName.GetAward);
        Assert.Null(Sound.clip);
        Assert.False(Sound.isPlaying);

        // The saved file is read again, and the new scene's settings follow it.
        EngineHost.PersistentDataPath = EngineHost.PersistentDataPath;
        EngineHost.LoadScene("UIScene");
        Assert.False(Save.GetSoundState());
        Assert.False(Save.GetMusicState());
        Assert.False(SettingBoxControl.Instance.SoundEnable.activeSelf);
        Assert.False(SettingBoxControl.Instance.MusicEnable.activeSelf);
        // A scene loaded with music off leaves the music source without any clip at all.
        Assert.Null(Music.clip);
        Play.Do("show SettingBox", "click SettingBox SoundBtOnClick");
        Assert.True(Save.GetSoundState());
        // Turning sound back on plays the ButtonClick clip at once, so the click itself is heard.
        Assert.True(Sound.isPlaying);
        Assert.Equal("ButtonClick", Sound.clip.name);
    }

    [Fact]
    public void WheelSpinTakes1000CoinsAndGrantsTheSlotItStopsOn()
    {
        Play.Load("UIScene");
        // With 1500 coins, the two clicks leave 500, so only one 1000-coin spin is charged.
        Save.SetItemNum("Coin", 1500);
        Play.Do("show NewTurnplateBox", "click NewTurnplateBox TurnplateBtOnClick", "click NewTurnplateBox TurnplateBtOnClick");
        Assert.Equal(500, Save.GetItemNum("Coin"));
        Play.Do("wait 6.8");
        // At 6.8 s the three counts still add up to the 500 left after paying, so nothing has been
        // granted yet; the award arrives within the next 0.4 s.
        Assert.Equal(500, Save.GetItemNum("Coin") + Save.GetItemNum("Jewel") + Save.GetItemNum("ProtectShield"));

        Play.Do("wait 0.4");
        NewTurnplateBoxControl wheel = (NewTurnplateBoxControl)UI.newTurnplateBox;
        // Each slot covers 36 degrees, so an angle of 252 gives slot 7; rounding also turns 251.9
        // into 7.
        int slot = (int)System.Math.Round(wheel.TurnplateCircleTran.eulerAngles.z / 36f);
        TurnplateData data = TurnplateData.Instance;
        string item = data.GetProperty("ItemType", slot);
        int count = data.GetAwardCount(slot);
        foreach (string name in new[] { "Coin", "Jewel", "ProtectShield" })
        {
            // Only the item the wheel stopped on changes: Coin expects 500 plus the award if coins
            // were won, and Jewel and ProtectShield expect 0 or the award.
            Assert.Equal((name == "Coin" ? 500 : 0) + (name == item ? count : 0), Save.GetItemNum(name));
        }
        // The label shows "X" then the count, so an award of 20 reads "X20".
        Assert.Equal("X" + count, wheel.AwardCount.GetComponent<tk2dTextMesh>().text);
        Assert.Equal(data.GetSpriteName(slot), wheel.TurnplateAwardTran.GetComponent<tk2dSprite>().spriteName);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void WheelShortOfCoinsOpensTheGiftBoxAndTakesNothing()
    {
        Play.Load("UIScene");
        // 999 is one coin short of the 1000-coin spin.
        Save.SetItemNum("Coin", 999);
        Play.Do("show NewTurnplateBox", "click NewTurnplateBox TurnplateBtOnClick");
        Assert.Equal(999, Save.GetItemNum("Coin"));
        Assert.Equal("ClickError", Sound.clip.name);
        Assert.Equal(UIBoxType.GiftBox, Top);
        Assert.Equal(UIBoxType.NewTurnplateBox, UI.giftBox.preBoxType);
        Assert.True(UI.giftBox.gameObject.activeSelf);
        Play.Do("wait 7.5");
        Assert.Equal(999, Save.GetItemNum("Coin"));
        // After 7.5 s, longer than a paid spin takes to pay out, coins are unchanged and the
        // wheel's angle is still exactly 0, so the refused click never started a spin.
        Assert.Equal(0f, ((NewTurnplateBoxControl)UI.newTurnplateBox).TurnplateCircleTran.eulerAngles.z);
    }

    [Fact]
    public void SummonShowsTheNextEntryPaysAndUnlocks()
    {
        // The save line puts 6000 coins in the file before the scene starts.
        Play.Load("UIScene", "ItemNum_Coin\tint\t6000");
        AotemanZaohuan box = AotemanZaohuan.Instance;
        Play.Do("show ModelBox", "click ModelBox ZhaohuanBtOnClick 101");
        Assert.True(box.gameObject.activeSelf);
        Assert.Equal(UIBoxType.AotemanZaohuan, Top);
        Assert.Equal(ModelData.Instance.GetName(102), box.NameText.text);
        Assert.Equal("5000", box.UpdateCount.text);
        Assert.Equal("golden", box.UpdateType.spriteName);
        Play.Do("click AotemanZaohuan ZhaohuanOnClick");
        // Paying the 5000 shown leaves 6000 − 5000 = 1000 coins.
        Assert.Equal(1000, Save.GetItemNum("Coin"));
        // The unlock is stored as ModelState_102 = 1, and the summon box gives the top back to the
        // model box.
        Assert.Equal(1, PlayerPrefs.GetInt("ModelState_102", 0));
        Assert.Equal(UIBoxType.ModelBox, Top);

        Play.Do("wait 0.5");
        Save.SetItemNum("Jewel", 30);
        Play.Do("click ModelBox ZhaohuanBtOnClick 300");
        Assert.Equal("jewel", box.UpdateType.spriteName);
        // Entry 301 is paid in jewels: 30 becomes 0, so it costs exactly 30, and the coins stay at
        // 1000.
        Play.Do("click AotemanZaohuan ZhaohuanOnClick");
        Assert.Equal(0, Save.GetItemNum("Jewel"));
        Assert.Equal(1000, Save.GetItemNum("Coin"));
        Assert.Equal(1, PlayerPrefs.GetInt("ModelState_301", 0));
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void SummonShortOfCoinsOrJewelsOpensTheGiftBoxAndChargesNothing()
    {
        // 7999 coins and 29 jewels are each one short, of entry 201's 8000 coins (checked in
        // DataTablesReadRowsByIdAndThrowOnAMissingCost) and of the 30 jewels entry 301 costs.
        Play.Load("UIScene", "ItemNum_Coin\tint\t7999", "ItemNum_Jewel\tint\t29");
        AotemanZaohuan box = AotemanZaohuan.Instance;
        Play.Do("show ModelBox", "click ModelBox ZhaohuanBtOnClick 200");
        Play.Do("click AotemanZaohuan ZhaohuanOnClick");
        Assert.Equal(7999, Save.GetItemNum("Coin"));
        Assert.Equal(UIBoxType.GiftBox, Top);
        Assert.True(UI.giftBox.gameObject.activeSelf);
        // The gift box opens over the summon box, which stays active below it.
        Assert.True(box.gameObject.activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt("ModelState_201", 0));

        Play.Do("back");
        // Back closes only the gift box, so the next summon click works from the model box again.
        Assert.False(UI.giftBox.gameObject.activeSelf);
        Play.Do("click ModelBox ZhaohuanBtOnClick 300");
        Play.Do("click AotemanZaohuan ZhaohuanOnClick");
        Assert.Equal(29, Save.GetItemNum("Jewel"));
        Assert.True(UI.giftBox.gameObject.activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt("ModelState_301", 0));
    }

    [Fact]
    public void ShopItemsFollowShopDataAndBuyOnlyWhenPaid()
    {
        Play.Load("UIScene");
        Play.Do("show ActivityCenterBox", "show ShopBox");
        ShopData data = ShopData.Instance;
        Transform items = GameShopBox.Instance.ItemContainerTran;
        Assert.Equal(6, items.childCount);
        for (int i = 1; i <= 6; i++)
        {
            ShopItem item = items.FindChild("Item" + i).GetComponent<ShopItem>();
            Assert.Equal(i, item.ItemId);
            // The check uses == rather than Assert.Equal, so the comparison goes through Vector3's
            // operator with its 1e-5 tolerance. Items sit three to a row, with x at −120, 0 and
            // 120 and y at 68 or −153; for example Item5 gives x = 120·((4 % 3) − 1) = 0 and y =
            // −153.
            Assert.True(new Vector3(120 * ((i - 1) % 3 - 1), i < 4 ? 68 : -153, 0) == item.transform.localPosition);
            Assert.Equal(data.GetIconSpriteName(i), item.IconSprite.spriteName);
            Assert.Equal(data.GetBuyCount(i), item.BuyCountText.text);
            Assert.Equal(data.GetGiftCount(i), item.GiftCountText.text);
            Assert.Equal(data.GetBuyIconName(i), item.BuyIconSprite.spriteName);
            Assert.Equal(data.GetDiscountText(i), item.DiscountText.text);
            Assert.Equal(data.GetCost(i).ToString(), item.BuyButtonText.text);
        }

        Play.Do("click Item1 BuyBtOnClick");
        // Play.Load set the payment answer to "Fail", so this purchase credits nothing.
        Assert.Equal(0, Save.GetItemNum("Coin"));
        PayBuild.PayBuildPayManage.Instance.AnswerForTests("Success");
        // The "Success" answer holds for both clicks, so Item1 and Item5 are both credited.
        Play.Do("click Item1 BuyBtOnClick", "click Item5 BuyBtOnClick");
        Assert.Equal(2000 + 200 + 500, Save.GetItemNum("Coin"));
        Assert.Equal(5, Save.GetItemNum("ProtectShield"));

        // Closed over the activity center, the shop hands the back key back to it.
        Play.Do("wait 1", "click ShopBox CloseOnClick", "wait 1");
        Assert.Equal(UIBoxType.ActivityCenterBox, Top);
        Assert.False(UI.shopBox.gameObject.activeSelf);
        // Closing the shop also returns the event layer to UI.
        Assert.Equal(GameEventLayerController.EventLayer.UI, GameEventLayerController.Instance.CurEventLayer);
        Play.Do("back");
        Assert.Equal(UIBoxType.MainInterface, Top);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void DataTablesReadRowsByIdAndThrowOnAMissingCost()
    {
        // No scene is loaded here; the tables are used through their Instance properties alone.
        Assert.Equal("Jewel Chest", ShopData.Instance.GetName(4));
        Assert.Equal(6, ShopData.Instance.GetCost(6));
        Assert.Equal(8000, ModelData.Instance.GetUpgradeCount(201));
        Assert.Equal(20, TurnplateData.Instance.GetAwardCount(9));
        // Id 7 lies past the six shop rows; ThrowsAny accepts ArgumentException or any subclass of
        // it.
        Assert.ThrowsAny<System.ArgumentException>(() => ShopData.Instance.GetCost(7));

        // The seed makes the 200 draws repeatable. The count of distinct tips must equal
        // GetDataRow, so every row has to come up at least once, no two rows can share text, and
        // no draw may be null.
        UnityEngine.Random.InitState(1);
        HashSet<string> tips = new HashSet<string>();
        for (int i = 0; i < 200; i++)
        {
            tips.Add(TipsData.Instance.GetRandomContent());
        }
        Assert.DoesNotContain(null, tips);
        Assert.Equal(TipsData.Instance.GetDataRow(), tips.Count);
    }

    [Fact]
    public void SomeBoxesGoBackToFixedTargets()
    {
        Play.Load("UIScene");
        Play.Do("show SettingBox", "show ActivityCenterBox");
        // Shown over the settings, the activity center still records MainInterface as its way
        // back.
        Assert.Equal(UIBoxType.MainInterface, UI.activityCenterBox.preBoxType);
        // Back from AccessGiftBagBox lands on DuplicateBox whatever was under it, and back from
        // DuplicateBox goes to ModelBox.
        Play.Do("show AccessGiftBagBox", "back");
        Assert.Equal(UIBoxType.DuplicateBox, Top);
        Play.Do("back");
        Assert.Equal(UIBoxType.ModelBox, Top);
        Play.Do("show StrngthBox", "back");
        Assert.Equal(UIBoxType.DuplicateBox, Top);
        // Back from LevelInfoBox, opened over HelpBox, also lands on DuplicateBox.
        Play.Do("show HelpBox", "show LevelInfoBox", "back");
        Assert.Equal(UIBoxType.DuplicateBox, Top);

        // With this channel type, QuitGameBox is made active but the top box stays DuplicateBox.
        PlatformSetting.Instance.ChannelType = PlatformSetting.ChannelTypes.H4399;
        Play.Do("show QuitGameBox");
        Assert.True(UI.quitGameBox.gameObject.activeSelf);
        Assert.Equal(UIBoxType.DuplicateBox, Top);
    }

    [Fact]
    public void GiftPackStatesAreClearedWhenTheSelectedLevelChanges()
    {
        Play.Load("UIScene");
        Save.SetEveryLevelLiBaoSate(true);
        Save.SetEveryLevelScoreLiBaoSate(true);
        // Both states are set and then checked with the selected level unchanged, so they stay at
        // 1.
        Save.CheckAndSetEveryLevelLiBaoSate();
        Save.CheckAndSetEveryLevelScoreLiBaoSate();
        Assert.Equal(1, PlayerPrefs.GetInt("EveryLevelLiBaoState", 0));
        Assert.Equal(1, Save.GetEveryLevelScoreLiBaoSate());

        // Writing SelectedLevel straight into PlayerPrefs makes the next checks see a different
        // level, and both states drop to 0.
        PlayerPrefs.SetInt("SelectedLevel", 2);
        Save.CheckAndSetEveryLevelLiBaoSate();
        Save.CheckAndSetEveryLevelScoreLiBaoSate();
        Assert.Equal(0, PlayerPrefs.GetInt("EveryLevelLiBaoState", 0));
        Assert.Equal(0, Save.GetEveryLevelScoreLiBaoSate());
    }
}
