/*
 * Plays GameScene runs and checks how timed effects, pause and resume, winning, dying and the pay
 * boxes come to an end, reading GameData, PlayerController and the UI singletons after set
 * stretches of game time. A test starts either with Play.Run, on an empty save, or with Start,
 * which first writes NewPlayerState 0, the level and a shield stock into the save. Both wait 8.5 s
 * for the intro and require the run to be unpaused. Effects are set off by key commands, direct
 * PlayerController calls or spawned obstacles, and waits advance game time before each check.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// How the run's power-ups, pause, win, run over, gift packs and time bars end.
/// </summary>
[Collection("Game")]
public class RunEndTests
{
    private static GameData Data
    {
        get { return GameData.Instance; }
    }

    private static int Items(PlayerData.ItemType type)
    {
        return PlayerData.Instance.GetItemNum(type);
    }

    /// <summary>
    /// Like Play.Run, for a returning player (the back key works in the run) on the given level,
    /// with a stock of shields.
    /// </summary>
    private static PlayerController Start(int level, int shields = 0)
    {
        // The lines use the "key TAB type TAB value" form that PlayerPrefs reads; Start(2) writes
        // "SelectedLevel\tint\t2", and the default of no shields writes a stock of 0.
        Play.Load("GameScene", "NewPlayerState\tint\t0", "SelectedLevel\tint\t" + level, "ItemNum_ProtectShield\tint\t" + shields);
        Program.Wait(8.5f);
        Assert.False(Data.IsPause);
        return PlayerController.Instance;
    }

    [Fact]
    public void SpeedUpFlyAndSpringEnd()
    {
        PlayerController p = Play.Run();
        // Key J raises runSpeed to 20, and within 5.2 s it is back at origRunSpeed.
        Play.Do("key J");
        Assert.Equal(20f, Data.runSpeed);
        Program.Wait(5.2f);
        Assert.Equal(Data.origRunSpeed, Data.runSpeed);
        // Key F lifts the runner above y 3 within 2 s; 5 s later it is grounded, with the state
        // back to Null.
        Play.Do("key F", "wait 2");
        Assert.True(p.transform.position.y > 3);
        Program.Wait(5);
        Assert.True(p.characterController.isGrounded);
        Assert.Equal(PlayerState.Null, Data.CurPlayerState);
        // Key P lifts the runner above y 2 within 0.5 s, and it is grounded again within 3 s.
        Play.Do("key P", "wait 0.5");
        Assert.True(p.transform.position.y > 2);
        Program.Wait(3);
        Assert.True(p.characterController.isGrounded);
        Assert.Equal(PlayerState.Null, Data.CurPlayerState);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void MustKillAndEnlargeEnd()
    {
        PlayerController p = Play.Run();
        // Key B sets IsMustKillong at once and creates a MustKillSkill object; the flag is off by
        // 1.5 s, but the object lasts until about 4 s.
        Play.Do("key B");
        Assert.True(p.IsMustKillong);
        Assert.NotNull(GameObject.Find("MustKillSkill"));
        Program.Wait(1.5f);
        Assert.False(p.IsMustKillong);
        Program.Wait(2.5f);
        Assert.Null(GameObject.Find("MustKillSkill"));
        // Key E gives Enlarge at speed 15 within 1.5 s; 8 s later the state is Null and the speed
        // 10.
        Play.Do("key E", "wait 1.5");
        Assert.Equal(PlayerState.Enlarge, Data.CurPlayerState);
        Assert.Equal(15f, Data.runSpeed);
        Program.Wait(8);
        Assert.Equal(PlayerState.Null, Data.CurPlayerState);
        Assert.Equal(10f, Data.runSpeed);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void InvincibleShieldAndCoinMultiplierEnd()
    {
        PlayerController p = Play.Run();
        // With durations 1, 2 and 2, at 1.2 s only invincibility has ended, and by 2.2 s the
        // shield and the doubled coins have ended too.
        p.StartInvincible(1);
        p.ShowProtectShield(2);
        p.StartMultipleCoin(2);
        Assert.True(Data.isInvincible);
        Assert.True(p.CheckProtectShield());
        Assert.Equal(2, Data.CoinMultiple);
        Program.Wait(1.2f);
        Assert.False(Data.isInvincible);
        Assert.True(p.CheckProtectShield());
        Program.Wait(1);
        Assert.False(p.CheckProtectShield());
        Assert.False(p.protectShield.activeSelf);
        Assert.Equal(1, Data.CoinMultiple);
    }

    [Fact]
    public void SuperMonsterPushesRunnerALane()
    {
        PlayerController p = Play.Run();
        Play.Do("spawn SuperMonstorRoadRight 0 5", "wait 1");
        Assert.Equal(PlayerController.RoadPosition.Left, p.roadPositionRun);
        // A precision of 1 rounds both values to one decimal place, so −1.84 passes and −1.86
        // fails.
        Assert.Equal(-1.8f, p.transform.position.x, 1);
        // A SuperMonstorRoadLeft pushes the runner back from the left lane to the middle, x 0.
        Play.Do("spawn SuperMonstorRoadLeft -1 5", "wait 1");
        Assert.Equal(PlayerController.RoadPosition.Middle, p.roadPositionRun);
        Assert.Equal(0f, p.transform.position.x, 1);
    }

    [Fact]
    public void WinRollsStandsUpAndShowsRecord()
    {
        PlayerController p = Play.Run();
        AnimationManager a = p.GetComponentInChildren<AnimationManager>();
        int fired = 0;
        // The counter requires the stand-up event to fire exactly once over the whole win
        // sequence.
        p.PlayerWinToStandUpEvent += () => fired++;
        Play.Do("key I");
        Assert.True(Data.isWin);
        Assert.Equal((AnimationManager.AnimationHandle)a.Roll, a.animationState);
        Program.Wait(0.6f);
        Assert.Equal(1, fired);
        Assert.Equal((AnimationManager.AnimationHandle)a.StandUp, a.animationState);
        Assert.True(GameRecordBox.Instance.gameObject.activeSelf);
        float z = p.transform.position.z;
        Program.Wait(1);
        Assert.Equal((AnimationManager.AnimationHandle)a.Opening, a.animationState);
        Program.Wait(3);
        Assert.Equal((AnimationManager.AnimationHandle)a.StandUp, a.animationState);
        // After the win the runner does not move: z is the same 4 s later, through Opening and
        // back to StandUp.
        Assert.Equal(z, p.transform.position.z);
        Assert.Equal(1, fired);
        // Winning clears the new-player flag.
        Assert.False(PlayerData.Instance.GetNewPlayerState());
    }

    [Fact]
    public void BackPausesThenCountsDownToResume()
    {
        PlayerController p = Start(1);
        // Back pauses the run and shows PauseBox, and z stays unchanged for the next second.
        Play.Do("back");
        Assert.True(Data.IsPause);
        Assert.True(PauseBox.Instance.gameObject.activeSelf);
        float z = p.transform.position.z;
        Program.Wait(1);
        Assert.Equal(z, p.transform.position.z);
        Play.Do("click PauseBox ResumeBtOnClick");
        Assert.False(PauseBox.Instance.gameObject.activeSelf);
        // Resume hides the box at once, but the run is unpaused only after a countdown of up to
        // 2.7 s.
        Program.Wait(2.7f);
        Assert.False(Data.IsPause);

        // The back key on the pause screen resumes the same way.
        Play.Do("back", "back");
        Assert.False(PauseBox.Instance.gameObject.activeSelf);
        z = p.transform.position.z;
        // During the countdown the back key is off. At 2.3 s the run is still paused and the
        // number is showing; by 2.7 s it has resumed, the key works again, and 0.1 s later the
        // runner has moved forward.
        Assert.False(GameBackClickManage.Instance.AndroidBackKeyEnable);
        Program.Wait(2.3f);
        Assert.True(Data.IsPause);
        Assert.True(GameResumeBox.Instance.NumberText.gameObject.activeSelf);
        Program.Wait(0.4f);
        Assert.False(Data.IsPause);
        Assert.True(GameBackClickManage.Instance.AndroidBackKeyEnable);
        Program.Wait(0.1f);
        Assert.True(p.transform.position.z > z);
    }

    [Fact]
    public void RunOverShowsRecordThenScoreAndScorePack()
    {
        Start(1);
        // An obstacle spawned with "0 3" kills the runner within 1 s and the record box appears
        // first; back then swaps it for ScoreBox and the MiChang pay box on level 1.
        Play.Do("spawn LittleObstacle 0 3", "wait 1");
        Assert.True(Data.IsDead);
        Assert.True(GameRecordBox.Instance.gameObject.activeSelf);
        Play.Do("back");
        Assert.False(GameRecordBox.Instance.gameObject.activeSelf);
        Assert.True(ScoreBox.Instance.gameObject.activeSelf);
        Assert.True(GamePayBox.Instance.gameObject.activeSelf);
        Assert.Equal(GamePayGiftData.GamePayGiftType.MiChang, GamePayBox.Instance.GiftType);
        Assert.False(ScoreBox.Instance.payBoxHide);
        // The first score-screen button stays disabled while the pay box is open and is enabled
        // 0.3 s after the pay box closes.
        Assert.False(ScoreBox.Instance.buttonColliders[0].enabled);
        Play.Do("click GamePayBox CloseBtOnClick", "wait 0.3");
        Assert.True(ScoreBox.Instance.buttonColliders[0].enabled);
        Play.Do("click ScoreBox HomeBtOnClick");
        Assert.True(UIController.Instance != null);

        // On level 3 no pay box follows the record box, and Again gives a fresh run with HP 1
        // after 8.5 s.
        Start(3);
        Play.Do("spawn LittleObstacle 0 3", "wait 1", "click GameRecordBox CloseOnClick");
        Assert.True(ScoreBox.Instance.gameObject.activeSelf);
        Assert.True(ScoreBox.Instance.payBoxHide);
        Assert.False(GamePayBox.Instance.gameObject.activeSelf);
        Play.Do("click ScoreBox AgainBtOnClick", "wait 8.5");
        Assert.False(Data.IsDead);
        Assert.True(Data.isStartRun);
        Assert.Equal(1, Data.PlayerHP);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void FreeLevelPackGrantsItemsAndResumes()
    {
        Start(2);
        // The level 2 pause gift grants 1000 coins and 1 shield even though Play.Load left the
        // payment answer at "Fail".
        Play.Do("back", "click PauseBox GiftBtOnClick", "click GamePayBox GetDiscountGfitOnClick");
        Assert.Equal(1000, Items(PlayerData.ItemType.Coin));
        Assert.Equal(1, Items(PlayerData.ItemType.ProtectShield));
        // The wait is 1.5 s plus the 2.7 s resume countdown used in
        // BackPausesThenCountsDownToResume.
        Program.Wait(1.5f + 2.7f);
        Assert.False(Data.IsPause);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void MagnetBarCountsDownAndHides()
    {
        Play.Run();
        ProgressBar bar = PlayerUI.Instance.MagnetTimeProgress;
        Play.Do("key C");
        Assert.True(bar.gameObject.activeSelf);
        float begin = bar.ProgressMask.size.x;
        Program.Wait(5);
        // The mask must grow by 60 to 76 in 5 s, that is 12 to 15.2 a second, and the bar is
        // hidden by 10.1 s.
        Assert.InRange(bar.ProgressMask.size.x - begin, 60f, 76f);
        Program.Wait(5.1f);
        Assert.False(bar.gameObject.activeSelf);
    }

    [Fact]
    public void FallBelowGroundLoadsMenu()
    {
        PlayerController p = Play.Run();
        p.transform.position = new Vector3(0, -11, p.transform.position.z);
        // The loop stops as soon as the menu's UIController exists, or after 41 frames; the
        // loading page shows on that frame and is gone one frame later.
        for (int i = 0; i < 41 && UIController.Instance == null; i++)
        {
            EngineHost.Frame();
        }
        Assert.True(UIController.Instance != null);
        Assert.True(LoadingPage.Instance.gameObject.activeSelf);
        EngineHost.Frame();
        Assert.False(LoadingPage.Instance.gameObject.activeSelf);
    }

    [Fact]
    public void ObstacleSparesInvincibleMustKillingAndEnlargedRunner()
    {
        PlayerController p = Play.Run();
        p.StartInvincible(0.5f);
        // The obstacle reaches the runner within 0.7 s, and invincibility has already ended by
        // then; the HP check at the end shows that none of the hits in this test cost a life.
        Play.Do("spawn LittleObstacle 0 3", "wait 0.7");
        Assert.False(Data.isInvincible);
        Play.Do("key B", "spawn LittleObstacle 0 3", "wait 1.5");
        Assert.False(p.IsMustKillong);
        // An enlarged runner is not pushed by the super monster and stays in the middle lane; the
        // last check requires every LittleObstacle to be gone.
        Play.Do("key E", "wait 1", "spawn LittleObstacle 0 3", "spawn SuperMonstorRoadRight 0 5", "wait 1");
        Assert.Equal(PlayerState.Enlarge, Data.CurPlayerState);
        Assert.Equal(PlayerController.RoadPosition.Middle, p.roadPositionRun);
        Assert.Equal(1, Data.PlayerHP);
        Assert.Null(GameObject.Find("LittleObstacle"));
    }

    [Fact]
    public void ShieldTakesOneHitOpensRemoveWindowAndRestocksFromStock()
    {
        PlayerController p = Start(1, 2);
        // With a stock of 2, one shield is worn from the start and 1 stays in stock.
        Assert.True(p.CheckProtectShield());
        Assert.Equal(1, Items(PlayerData.ItemType.ProtectShield));
        Play.Do("spawn LittleObstacle 0 3", "wait 0.4");
        Assert.False(p.CheckProtectShield());
        // The hit on the shield opens a short window in which a JumpObstacle costs no HP and is
        // removed.
        Play.Do("spawn JumpObstacle 0 2", "wait 0.3");
        Assert.Equal(1, Data.PlayerHP);
        Assert.Null(GameObject.Find("JumpObstacle"));
        Program.Wait(0.5f);
        Assert.True(p.CheckProtectShield());
        // 0.5 s later the shield is back, taken from the stock, which is now 0.
        Assert.Equal(0, Items(PlayerData.ItemType.ProtectShield));

        // The last shield takes one hit, with nothing left to restock it; the next hit ends the run.
        Play.Do("spawn JumpObstacle 0 3", "wait 1.5");
        Assert.False(p.CheckProtectShield());
        Assert.Equal(1, Data.PlayerHP);
        Play.Do("spawn JumpObstacle 0 3", "wait 1");
        Assert.Equal(0, Data.PlayerHP);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void UnpaidLevelPackGrantsNothingAndFirstLevelsBuyOnClose()
    {
        Start(3);
        Play.Do("back", "click PauseBox GiftBtOnClick");
        // Level 3's gift is PayKuiZheng; with the "Fail" answer it grants nothing, and IsPause is
        // already false right after the close click, with no countdown.
        Assert.Equal(GamePayGiftData.GamePayGiftType.PayKuiZheng, GamePayBox.Instance.GiftType);
        Play.Do("click GamePayBox GetDiscountGfitOnClick");
        Assert.Equal(0, Items(PlayerData.ItemType.Coin) + Items(PlayerData.ItemType.Jewel));
        Play.Do("click GamePayBox CloseBtOnClick");
        Assert.False(Data.IsPause);

        // Levels 1 and 2 buy instead of closing, from the back key and the close button alike.
        Start(1);
        PayBuild.PayBuildPayManage.Instance.AnswerForTests("Success");
        // With "Success", back on the level 1 gift box buys 3000 coins; after 4.3 s the close
        // button buys again, making 6000, and the run stays paused.
        Play.Do("back", "click PauseBox GiftBtOnClick", "back");
        Assert.Equal(3000, Items(PlayerData.ItemType.Coin));
        Play.Do("wait 4.3", "back", "click PauseBox GiftBtOnClick", "click GamePayBox CloseBtOnClick");
        Assert.Equal(6000, Items(PlayerData.ItemType.Coin));
        Assert.True(Data.IsPause);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void BoughtScorePackGrantsItemsThenFreesScoreScreen()
    {
        Start(1);
        PayBuild.PayBuildPayManage.Instance.AnswerForTests("Success");
        // Dying on level 1 with "Success" and taking the discount gift gives 5000 coins, 30 jewels
        // and a score-pack state of 1.
        Play.Do("spawn LittleObstacle 0 3", "wait 1", "back", "click GamePayBox GetDiscountGfitOnClick");
        Assert.Equal(5000, Items(PlayerData.ItemType.Coin));
        Assert.Equal(30, Items(PlayerData.ItemType.Jewel));
        Assert.Equal(1, PlayerData.Instance.GetEveryLevelScoreLiBaoSate());
        Assert.False(ScoreBox.Instance.payBoxHide);
        Program.Wait(1.6f);
        // payBoxHide becomes true only after the 1.6 s wait, together with the back key being
        // enabled again and the discount box hidden.
        Assert.True(ScoreBox.Instance.payBoxHide);
        Assert.True(GameBackClickManage.Instance.AndroidBackKeyEnable);
        Assert.False(GamePayBox.Instance.DiscountGiftBox.activeSelf);
    }

    [Fact]
    public void TimersStandStillWhilePaused()
    {
        PlayerController p = Start(1);
        p.ShowProtectShield(1);
        p.StartMultipleCoin(1);
        // Back pauses the run right after key C, so all 11 s pass paused, longer than the 10.1 s
        // the bar lasts in MagnetBarCountsDownAndHides, yet the magnet, the shield and the doubled
        // coins are all still on.
        Play.Do("key C", "back", "wait 11");
        Assert.True(PlayerUI.Instance.MagnetTimeProgress.gameObject.activeSelf);
        Assert.True(p.CheckProtectShield());
        Assert.Equal(2, Data.CoinMultiple);
        // The second back resumes; 3.7 s covers the countdown and the 1 s the shield and
        // multiplier had left.
        Play.Do("back", "wait 3.7");
        Assert.False(p.CheckProtectShield());
        Assert.Equal(1, Data.CoinMultiple);
    }

    [Fact]
    public void BackKeyIsOffForANewPlayer()
    {
        Play.Run();
        // On an empty save the back key does not pause the run.
        Play.Do("back");
        Assert.False(Data.IsPause);
    }
}
