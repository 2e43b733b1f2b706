/*
 * Drives the game scene through the Play and EngineHost helpers, which load scenes, advance single
 * frames or seconds, and feed scripted commands (keys, swipes, clicks, and spawns given a lane and
 * a distance ahead). Each test then asserts on the shared singletons GameData, PlayerController,
 * UIManager, PlayerData and the ItemPool. Each test ends by checking EngineHost.Exceptions, so any
 * logged exception fails it. The "Game" collection keeps xunit from running these tests in
 * parallel with others in that collection, which matters because they all share that singleton
 * state.
 */
using PathologicalGames;
using UnityEngine;
using Xunit;

/// <summary>
/// The run scene: the intro, steering, items, prompts, and the rules of the animation steps and
/// the prompt lanes.
/// </summary>
[Collection("Game")]
public class RunTests
{
    /// <summary>
    /// Reads GameData.Instance again on every access rather than caching it.
    /// </summary>
    private static GameData Data
    {
        get { return GameData.Instance; }
    }

    private static AnimationManager Steps
    {
        // Searches the player's children on every call; GetComponentInChildren returns the first
        // match, or null when there is none.
        get { return PlayerController.Instance.GetComponentInChildren<AnimationManager>(); }
    }

    /// <summary>
    /// Active ItemPool instances of that prefab.
    /// </summary>
    private static int Active(string name)
    {
        // Counts pool children whose name matches exactly and whose own active flag is set;
        // activeSelf ignores the parent's state. For example, two active and one inactive
        // "TargetArrow" count as 2.
        Transform pool = PoolManager.Pools["ItemPool"].transform;
        int count = 0;
        for (int i = 0; i < pool.childCount; i++)
        {
            if (pool.GetChild(i).name == name && pool.GetChild(i).gameObject.activeSelf)
            {
                count++;
            }
        }
        return count;
    }

    /// <summary>
    /// Frames until the runner is back on the ground.
    /// </summary>
    private static int FramesToLand(PlayerController player)
    {
        int frames = 0;
        // The do-while always advances at least one frame, so a runner already on the ground gives
        // 1; the 120-frame cap stops a runner that never lands from hanging the test.
        do
        {
            EngineHost.Frame();
            frames++;
        }
        while (player.transform.position.y > 0 && frames < 120);
        return frames;
    }

    [Fact]
    public void IntroHandsOverToTheRun()
    {
        // Timeline from load: start box shown at 1 s, hidden at 2.5 s, standUp at 3.5 s, opening
        // at 4 s with z still 0, standUp again at 4.6 s, and the run started by 8.5 s.
        Play.Load("GameScene");
        Animation clips = PlayerController.Instance.GetComponentInChildren<Animation>();
        Program.Wait(1);
        Assert.True(UIManager.Instance.gameStartBox.gameObject.activeSelf);
        Program.Wait(1.5f);
        // GameStartBox has handed over to PlayerController.StartRun, whose intro is still playing.
        Assert.False(UIManager.Instance.gameStartBox.gameObject.activeSelf);
        Assert.True(UIManager.Instance.playerUI.gameObject.activeSelf);
        Assert.False(Data.isStartRun);
        Program.Wait(1);
        Assert.True(clips.IsPlaying("standUp"));
        Program.Wait(0.5f);
        Assert.True(clips.IsPlaying("opening"));
        Assert.Equal(0, PlayerController.Instance.transform.position.z);
        // The opening clip plays once, then the runner stands.
        Program.Wait(0.6f);
        Assert.True(clips.IsPlaying("standUp"));
        Program.Wait(3.9f);
        Assert.True(Data.isStartRun);
        // The endless mode has no mission.
        Assert.Equal(MissionCheckManager.CheckType.Null, Data.curMissionType);
        float z = PlayerController.Instance.transform.position.z, distance = Data.RunDistance, score = Data.ScoreCount;
        // 40 frames at 60 per second; moving more than 6 units in 2/3 s needs a speed above 9
        // units per second, and the score must rise by exactly 10.
        Program.Wait(40 / 60f);
        Assert.True(PlayerController.Instance.transform.position.z > z + 6);
        Assert.True(Data.RunDistance > distance + 6);
        Assert.Equal(score + 10, Data.ScoreCount);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void KeysSteerJumpAndRoll()
    {
        PlayerController player = Play.Run();
        // Each lane is 1.8 units wide: D takes the middle to x 1.8, and two A presses go right,
        // then middle, then left at -1.8, checked to 2 decimals.
        Play.Do("key D", "wait 0.5");
        Assert.Equal(1.8f, player.transform.position.x, 2);
        Play.Do("key A", "key A", "wait 0.5");
        Assert.Equal(-1.8f, player.transform.position.x, 2);
        Play.Do("key S");
        Assert.Equal(PlayerState.Roll, Data.CurPlayerState);
        Play.Do("wait 1", "key W", "wait 0.15");
        Assert.True(player.transform.position.y > 0.5f);
        int plain = FramesToLand(player);
        Assert.Equal(0, player.transform.position.y, 3);
        // S pressed in mid-air must bring the runner down at least 3 frames sooner than the plain
        // jump timed above.
        Play.Do("wait 0.5", "key W", "wait 0.15", "key S");
        int quick = FramesToLand(player);
        Assert.True(quick + 2 < plain);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void SwipesFollowGetAnglesRules()
    {
        PlayerController player = Play.Run();
        // Moving 100 right and rising 10 counts as a rightward swipe; the reverse swipe returns to
        // the middle.
        Play.Do("swipe 100 100 200 110");
        Assert.Equal(PlayerController.RoadPosition.Right, player.roadPositionRun);
        Play.Do("swipe 200 100 100 90");
        Assert.Equal(PlayerController.RoadPosition.Middle, player.roadPositionRun);
        // Leftward: GetAngle's slope has no quadrant, so up-left is negative and down-left positive.
        Play.Do("wait 0.5", "swipe 100 100 70 160");
        Assert.True(player.transform.position.y > 0);
        Assert.Equal(PlayerState.Jump, Data.CurPlayerState);
        Play.Do("wait 1", "swipe 100 100 70 40");
        Assert.Equal(PlayerState.Roll, Data.CurPlayerState);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void BlockedLaneChangeBouncesBack()
    {
        PlayerController player = Play.Run();
        // A LadderBusObstacle half a unit ahead in the right lane blocks the move: the runner ends
        // back at x 0 in the middle lane and keeps its 1 HP.
        Play.Do("spawn LadderBusObstacle 1 0.5", "key D", "wait 0.5");
        Assert.Equal(PlayerController.RoadPosition.Middle, player.roadPositionRun);
        Assert.Equal(0, player.transform.position.x, 1);
        Assert.Equal(1, Data.PlayerHP);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void CoinsCountWithTheMultiplierAndTheMagnetPullsOnlyCoins()
    {
        Play.Run();
        // While the multiplier runs, one coin adds 2. After its 3 seconds a coin adds 1 (2 to 3),
        // the right-lane coin is still collected from the middle, and the left-lane JumpObstacle
        // stays at x -1.8 and costs no HP.
        Play.Do("click Player StartMultipleCoin 3.0", "spawn Coin 0 3", "wait 0.5");
        Assert.Equal(2, PlayerData.Instance.GetItemNum(PlayerData.ItemType.Coin));
        Play.Do("wait 3", "key C", "spawn Coin 1 5", "spawn JumpObstacle -1 5", "wait 1");
        Assert.Equal(3, PlayerData.Instance.GetItemNum(PlayerData.ItemType.Coin));
        Assert.Equal(-1.8f, GameObject.Find("JumpObstacle").transform.position.x);
        Assert.Equal(1, Data.PlayerHP);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void ObstacleEndsTheRun()
    {
        Play.Run();
        // A middle-lane obstacle takes the single HP, opens the record box and clears the
        // new-player flag.
        Play.Do("spawn JumpObstacle 0 3", "wait 0.5");
        Assert.Equal(0, Data.PlayerHP);
        Assert.True(Data.IsDead);
        Assert.True(UIManager.Instance.gameRecordBox.gameObject.activeSelf);
        Assert.False(PlayerData.Instance.GetNewPlayerState());
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void RollingUnderARollObstacleIsUnhurtAndTallied()
    {
        Play.Run();
        // The obstacle 2 units ahead is reached during the roll, so it is tallied instead of
        // hurting.
        Play.Do("key S", "spawn RollObstacle 0 2", "wait 1");
        Assert.Equal(1, Data.PlayerHP);
        Assert.Equal(1, Data.RollObstacleCount);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void TruckSlidesOneLaneOnceNear()
    {
        Play.Run();
        // The truck starts 40 ahead in the left lane; it is still at exactly -1.8 after 1 s, at
        // 1.8 a second later, and passes without costing HP.
        Play.Do("spawn TruckObstacle -1 40", "wait 1");
        Transform truck = GameObject.Find("TruckObstacle").transform;
        Assert.Equal(-1.8f, truck.position.x);
        Play.Do("wait 1");
        Assert.Equal(1.8f, truck.position.x, 1);
        Play.Do("wait 2.5");
        Assert.Equal(1, Data.PlayerHP);
        Assert.Equal(1, Data.TuoBusObstacleCount);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void LevelMissionShowsAndArrowsKeepTheirLanes()
    {
        // A new player on level 1, whose mission is RecycleJumpObstacle, outside the endless mode.
        Play.Load("GameScene", "GameMode\tstring\tJuQing");
        Play.Do("wait 9");
        Assert.True(ShowMission.Instance.missionText.gameObject.activeSelf);
        Assert.Equal("RecycleJumpObstacle", ShowMission.Instance.missionText.text);
        Play.Do("wait 2");
        Assert.False(Data.IsPause);

        // Both obstacles are in the left lane; the dinosaur gets a danger arrow and the
        // JumpObstacle a target arrow at the same time.
        Play.Do("spawn DinosaurObstacle -1 41", "spawn JumpObstacle -1 60", "wait 2.5");
        Assert.Equal(1, Active("DangerArrow"));
        Assert.Equal(1, Active("TargetArrow"));
        // The dinosaur has passed; its arrow leaves the left lane's mission arrow its lane.
        Play.Do("wait 2", "spawn JumpObstacle -1 45", "wait 0.6");
        Assert.Equal(0, Active("DangerArrow"));
        Assert.Equal(1, Active("TargetArrow"));
        // With a JumpObstacle in each lane, three target arrows show, and adding a RollObstacle in
        // the right lane keeps the count at 3.
        Play.Do("spawn JumpObstacle 0 45", "spawn JumpObstacle 1 45", "spawn RollObstacle 1 46", "wait 0.6");
        Assert.Equal(3, Active("TargetArrow"));
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void MissionIconGoesBackToThePool()
    {
        Play.Run();
        // The icon is still active at 0.4 s and back in the pool by 0.6 s.
        UIMissinAnim icon = PoolManager.Pools["ItemPool"].Spawn("MissionIcon").GetComponent<UIMissinAnim>();
        icon.Anim(new Vector3(0, 200, 0), "icon");
        Program.Wait(0.4f);
        Assert.True(icon.gameObject.activeSelf);
        Program.Wait(0.2f);
        Assert.False(icon.gameObject.activeSelf);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void PromptLanesAndRecycle()
    {
        Play.Load("GameScene");
        EngineHost.Frame();
        MissionPromptCheckManager prompts = MissionPromptCheckManager.Instace;
        Transform moving = null;
        // The counts give the lane edges: -1.01 and -1 fall in different lanes, 0.99 shares -1's
        // lane and adds no arrow, and 1 opens a third lane, so each lane holds at most one arrow.
        int[] arrows = { 1, 2, 2, 3 };
        float[] xs = { -1.01f, -1f, 0.99f, 1f };
        for (int i = 0; i < xs.Length; i++)
        {
            moving = new GameObject("Target").transform;
            moving.position = new Vector3(xs[i], 0, 10);
            prompts.ShowMissionPrompt(Vector3.zero, moving);
            Assert.Equal(arrows[i], Active("TargetArrow"));
        }
        // The right lane's target moves to the middle; its arrow, recycled there, frees the middle.
        moving.position = new Vector3(0, 0, 10);
        EngineHost.Frame();
        // Deactivating the target recycles its arrow in the next frame, dropping the count from 3
        // to 2.
        moving.gameObject.SetActive(false);
        EngineHost.Frame();
        Assert.Equal(2, Active("TargetArrow"));
        // x 0 takes the freed lane, bringing the count back to 3; x 1.8 then finds its lane taken
        // and adds none.
        foreach (float x in new[] { 0f, 1.8f })
        {
            Transform target = new GameObject("Target").transform;
            target.position = new Vector3(x, 0, 10);
            prompts.ShowMissionPrompt(Vector3.zero, target);
            Assert.Equal(3, Active("TargetArrow"));
        }
    }

    [Fact]
    public void AnimationSteps()
    {
        PlayerController player = Play.Run();
        AnimationManager steps = Steps;
        // The roll step lasts past 0.7 s but ends by 0.8 s, and the player state returns to Null.
        Play.Do("key S", "wait 0.7");
        Assert.True(steps.animationState == steps.Roll);
        Play.Do("wait 0.1");
        Assert.True(steps.animationState == steps.Run);
        Assert.Equal(PlayerState.Null, Data.CurPlayerState);

        // Half a second after the jump the runner is still airborne in XiaLuo1; one frame after
        // landing the step is Run again.
        Play.Do("key W", "wait 0.5");
        Assert.True(steps.animationState == steps.XiaLuo1);
        Assert.True(player.transform.position.y > 0);
        FramesToLand(player);
        EngineHost.Frame();
        Assert.True(steps.animationState == steps.Run);

        // With the Enlarge state set, Jump1, Jump2 and Roll are each cut back to Run within one
        // frame, and the state stays Enlarge.
        Data.CurPlayerState = PlayerState.Enlarge;
        foreach (AnimationManager.AnimationHandle step in new AnimationManager.AnimationHandle[] { steps.Jump1, steps.Jump2, steps.Roll })
        {
            steps.animationState = step;
            EngineHost.Frame();
            Assert.True(steps.animationState == steps.Run);
            Assert.Equal(PlayerState.Enlarge, Data.CurPlayerState);
        }

        // Once the runner is dead, a Roll step leaves CurPlayerState unchanged at Enlarge.
        Data.IsDead = true;
        steps.animationState = steps.Roll;
        EngineHost.Frame();
        Assert.Equal(PlayerState.Enlarge, Data.CurPlayerState);
        Assert.Empty(EngineHost.Exceptions);
    }
}
