/*
 * Runs a three-lane runner character. Init spawns the chosen model from a pool and hangs the
 * effect objects on it. StartRun, or Reborn, then starts the UpdateAction coroutine. Each unpaused
 * frame it reads key or swipe input into directInput, steers lanes in CheckLane and moves the
 * CharacterController in MoveForward. directInput is the hand-off between these steps: input
 * readers write it and the movers reset it to Null once used. Most pickup effects stop their named
 * countdown coroutine and start it again, so a repeat pickup restarts the timer. The countdowns
 * only advance while GameData.Instance.IsPause is false. Speed, player state, HP and pause live in
 * GameData.Instance, which lets other classes steer the player.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;


/// <summary>
/// Init reads the CharacterController with GetComponent, and MoveForward and CheckSideCollision
/// depend on its isGrounded and collisionFlags, so the attribute makes Unity add one.
/// </summary>
[RequireComponent(typeof(CharacterController))]
public class PlayerController : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so the most recent controller to wake is the one other scripts reach through
    /// it.
    /// </summary>
    public static PlayerController Instance;
    /// <summary>
    /// Raised at most once per subscription: WaitToEnd invokes the event and then sets it to null,
    /// dropping all handlers.
    /// </summary>
    public delegate void PlayerWinToStandUpHandler();
    public event PlayerWinToStandUpHandler PlayerWinToStandUpEvent;

    /// <summary>
    /// The lane the player is heading for, not always the lane it stands in. CheckLane steers x
    /// toward -1.8, 0 or 1.8 over several frames.
    /// </summary>
    public enum RoadPosition
    {   
        Middle,
        Left,
        Right,
    }

    /// <summary>
    /// Null means no pending command; each consumer sets it back to Null after acting.
    /// </summary>
    public enum DirectionInput
    {
        Null,
        Left,
        Right,
        Up,
        Down,
    }
    /// <summary>
    /// Chosen in StartMustKillSkill from IDTool.GetModleKind results 1 to 5, which also pick child
    /// 0 to 4 of the spawned skill object.
    /// </summary>
    public enum MustKillKind
    {
        Mustkill1,
        MustKill2,
        MustKill3,
        MustKill4,
        MustKill5,
    }
    public ParticleSystem protectShieldCollision;
    public GameObject protectShield;
    public GameObject magnetCheck;
    public GameObject newPlayerGuideCheck;
    public GameObject shadow;
    public ParticleSystem getCoinParticle;
    public ParticleSystem getNewPropParticle;
    public ParticleSystem getNengLiangDouParticle;
    public ParticleSystem flyParticle;
    public ParticleSystem magnetBodyParticle;
    public ParticleSystem magnetHeadParticle;
    public ParticleSystem speedUpParticle;
    public ParticleSystem bianShenParticle;
    public ParticleSystem startRunParticle;
    public GameObject enlargeCheck;
    public GameObject reduceHideItem;
    /// <summary>
    /// True from StartRemoveObstacle until CancleRemoveObstacle hides reduceHideItem again.
    /// </summary>
    [HideInInspector]
    public bool isReduceHideItem;
    /// <summary>
    /// True from StartMustKillSkill until the skill object has moved mustKillDistance forward.
    /// </summary>
    [HideInInspector]
    public bool IsMustKillong;
    /// <summary>
    /// keyInput and touchInput choose which readers UpdateAction calls each frame; both can be on
    /// at once.
    /// </summary>
    public bool keyInput;
    public bool touchInput;
    /// <summary>
    /// Filled in Init; MoveForward and the lane checks use it every frame, so Init must run before
    /// the run starts.
    /// </summary>
    [HideInInspector]
    public CharacterController characterController;
    [HideInInspector]
    public MustKillKind curMustkill;

    /// <summary>
    /// When false, KeyInput and DirectionAngleInput return at once and leave directInput as it was.
    /// </summary>
    public bool isCanTouch = true;

    //角色模型的Transform
    private Transform modleTran;
    /// <summary>
    /// Also acts as the first-run flag in Init: the model is spawned only while this is still null.
    /// </summary>
    private AnimationManager animationManager;
    private GameObject playerBody;
    private Animation playerAnimation;
    /// <summary>
    /// Armed by a key press or touch down and cleared once a direction is taken, so one gesture
    /// gives one command.
    /// </summary>
    private bool activeInput;

    //角色在当前跑道的位置
    public RoadPosition roadPositionRun;
    
    //用户的输入
    private DirectionInput directInput;

    //左跑道的X值
    private float leftSideX = -1.8f;

    //右跑道的X值
    private float rightSideX = 1.8f;

    //转弯速度
    private int turnSpeed = 12;

    /// <summary>
    /// Sideways steering velocity from CheckLane, either ±turnSpeed on x or zero, added to
    /// runDirection in MoveForward.
    /// </summary>
    private Vector3 direction;
    
    //用于点击的坐标
    private Vector2 currentPos;

    //奔跑的速度
    private float runSpeed;

    //奔跑向量
    private Vector3 runDirection;

    //奔跑方向
    private Vector3 runDirectionByTime;

    //跳跃的值
    private float jumpValue = 7f;

    //重力
    private float gravity = 20f;

    //跳起的高度
    private float takeOffHeight;
    
    //无敌时长
    private float invincibleTime;

    //吸铁石检测表职时间
    private float magnetCheckTime;

    //加速时间
    private float speedUpTime;
    
    //必杀技距离
    private float mustKillDistance;

    //角色是否在重力影响下
    private bool isGrative = true;

    //身体展示计数
    private int bodyShowCount;//奇偶性

    //保护盾显示时间s
    private float protectShieldTime;

    //角色飞行时间
    private float flyTime;

    //双倍金币时间
    private float multipleCoinTime;

    //角色是否有保护盾
    private bool isProtectShield;

    //角色进入飞机是否进入了PreEnd状态
    private bool IsFlying;

    //角色吃到的Item的类型
    private ItemBase item;//the item which player get
   
    //碰到侧面障碍物时交换跑道的开关
    private bool checkSideCollision;

    //碰到侧面障碍切换跑道时的延迟时间
    private float countDeleyInput;

    //对象池
    private PathologicalGames.SpawnPool itemPool;

    //必杀技的Transform
    private Transform mustKillSkill;

    //特效缓存
    private ParticleSystem particleEffect;

    //起跳的时间
    private float takeOffTime;

    //角色原始大小
    private Vector3 playerOrigScale = new Vector3(0.4f, 0.4f, 0.4f);

    /// <summary>
    /// Countdown for the remove-obstacle object. The collider is turned off once it falls below
    /// 0.6, so it is live for the first 0.1 s only.
    /// </summary>
    private float startRemoveObstacleTime = 0.7f;

    private void Awake()
    {
        // Other classes reach this component through Instance.
        Instance = this;
    }

    /// <summary>
    /// The first call spawns the model and attaches the effects. Later calls skip that part but
    /// still fetch the components, reset runSpeed and refresh the guide object.
    /// </summary>
    public void Init()
    {
        if (animationManager == null)
        {
            // The model comes from the "ModelPool" pool, named by the prefab of the model the
            // player picked.
            PathologicalGames.SpawnPool modleCollection = PathologicalGames.PoolManager.Pools["ModelPool"];
            Transform modelTransfrom = modleCollection.Spawn(ModelData.Instance.GetPrefabName(PlayerData.Instance.GetSelectedModel()));
            modleTran = modelTransfrom;
            modelTransfrom.parent = transform;
            modelTransfrom.localPosition = Vector3.zero;
            modelTransfrom.localScale = playerOrigScale;

            // Integer division picks the bone: a model id of 305 gives 3 and uses Bip02, while 205
            // gives 2 and uses Bip01.
            if (PlayerData.Instance.GetSelectedModel() / 100 == 3)
            {
               
                magnetBodyParticle.transform.parent=modelTransfrom.FindChild("Bip02");
            }
            else
            {
               
                magnetBodyParticle.transform.parent = modelTransfrom.FindChild("Bip01");
            }
            // A fixed offset from the chosen bone; it is set after reparenting so it counts in
            // that bone's local space.
            magnetBodyParticle.transform.localPosition = new Vector3(0.3779339f, 0f, 1.093123f);
            magnetHeadParticle.transform.parent = modelTransfrom;
            // The first SkinnedMeshRenderer's object is the body that EnlargeAnimUpdate flashes
            // and CancleInvincible moves between layers.
            playerBody = modelTransfrom.GetComponentInChildren<SkinnedMeshRenderer>().gameObject;
            playerAnimation = modelTransfrom.animation;
            
            
        }
        characterController = GetComponent<CharacterController>();
        // Found on this object or its children, which includes the model spawned above.
        animationManager = GetComponentInChildren<AnimationManager>();
        animationManager.Init();
        runSpeed = GameData.Instance.runSpeed;
        // The guide object is active only while the player is still in the new-player state.
        if (PlayerData.Instance.GetNewPlayerState())
        {
            newPlayerGuideCheck.SetActive(true);
        }
        else
        {
            newPlayerGuideCheck.SetActive(false);
        }

        PlayerData.Instance.CheckAndSetEveryLevelLiBaoSate();
        PlayerData.Instance.CheckAndSetEveryLevelScoreLiBaoSate();
    }

    /// <summary>
    /// Resumes running without the intro. UpdateAction loops only while PlayerHP &gt; 0, so HP must
    /// already be above zero or the loop ends at once and MoveBack runs again.
    /// </summary>
    public void Reborn()
    {
        GameData.Instance.isStartRun = true;
        animationManager.animationState = animationManager.Run;
        // Started by name so that WaitToEnd can stop it with StopCoroutine("UpdateAction").
        StartCoroutine("UpdateAction");
    }

	/// <summary>
	/// 开始游戏跑步
	/// </summary>
    public void StartRun()
    {
        // Shows the player UI first, then runs the timed intro before control is given.
        UIManager.Instance.playerUI.gameObject.SetActive(true);
        StartCoroutine("WaitToStartRun");
    }

    //角色动作和摄像机等到位后才开始运行
    private IEnumerator WaitToStartRun()
    {
        //跑步时模型表演射击的状态
        playerBody.SetActive(false);
        playerAnimation.Stop();

        // The event layer stays Nothing through the whole intro and is set to UI just before
        // running begins.
        GameEventLayerController.Instance.SetEventLayer(GameEventLayerController.EventLayer.Nothing);
        CameraController.Instance.StartRun();
      
        startRunParticle.gameObject.SetActive(true);
        startRunParticle.Play();
        yield return new WaitForSeconds(1);
        animationManager.animationState = animationManager.StandUp;

        playerBody.SetActive(true);
        shadow.SetActive(true);
        yield return new WaitForSeconds(0.5f);
        animationManager.animationState = animationManager.Opening;
        // Runs beside this sequence, so the sound and music timings count from the Opening state.
        StartCoroutine(PlayAotemanShowSound());
        yield return new WaitForSeconds(1.2f);
        startRunParticle.Stop();
        startRunParticle.gameObject.SetActive(false);
        yield return new WaitForSeconds(ModelData.Instance.GetKaiChangTime(GameData.Instance.selectedModelId) - 1.2f);
        animationManager.animationState = animationManager.StandUp;
        yield return new WaitForSeconds(4 - ModelData.Instance.GetKaiChangTime(GameData.Instance.selectedModelId));
        // Outside "WuJin" mode the mission panel is shown and 2.5 s more are waited.
        if (PlayerData.Instance.GetGameMode().CompareTo("WuJin") != 0)
        {
            ShowMission.Instance.Show();
            yield return new WaitForSeconds(2.5f);
        }
        GameEventLayerController.Instance.SetEventLayer(GameEventLayerController.EventLayer.UI);
        // The back key is enabled only for players who are no longer in the new-player state.
        if(!PlayerData.Instance.GetNewPlayerState())
        {
            GameBackClickManage.Instance.AndroidBackKeyEnable = true;
        }
      
        // Uses up one owned shield item if there is one, before the run flags are set.
        ShowProtectShield();
        // The flags must be set before UpdateAction starts: its loop waits while IsPause is true
        // and exits unless HP is above zero.
        GameData.Instance.isStartRun = true;
        GameData.Instance.IsPause = false;
        GameData.Instance.IsGameEnd = false;
        animationManager.animationState = animationManager.Run;
        StartCoroutine("UpdateAction");
    }

    /// <summary>
    /// The duration is the base ProtectShieldTime times the bonus percent, and a shield starts only
    /// if the player owns at least one.
    /// </summary>
    private void ShowProtectShield()
    {
        int shieldCount = PlayerData.Instance.GetItemNum(PlayerData.ItemType.ProtectShield);
        if (shieldCount > 0)
        {
            ShowProtectShield(GameData.ProtectShieldTime*GameData.Instance.ProtectShieldTimeAddPercent);
        }
    }

    /// <summary>
    /// The show sound plays 0.9 s after the call and the background music 2 s later, at 2.9 s.
    /// </summary>
    private IEnumerator PlayAotemanShowSound()
    {
        yield return new WaitForSeconds(0.9f);

        AudioManger.Instance.PlaySound(AudioManger.SoundName.AotemanShow);

        yield return new WaitForSeconds(2f);
        AudioManger.Instance.PlayMusic(AudioManger.MusicName.GameBackground);
    }

    public void WaitToWin()
    {
        // Passes the call to the animation manager; this class keeps no state of its own for it.
        animationManager.WaitToWin();
    }
    /// <summary>
    /// 角色胜利时 当摄像机拉升后，才收拾
    /// </summary>
    public void Win()
    {
        StartCoroutine(WaitToEnd());
    }

    /// <summary>
    /// The player keeps running in the Roll state for 0.5 s before UpdateAction stops. Then the
    /// event fires and the stand-up and Opening animations play for the model's KaiChang time.
    /// </summary>
    private IEnumerator WaitToEnd()
    {
        playerAnimation.Stop();
        animationManager.animationState = animationManager.Roll;
        yield return new WaitForSeconds(0.5f);
        StopCoroutine("UpdateAction");
        if (PlayerWinToStandUpEvent != null)
        {
            PlayerWinToStandUpEvent();
            PlayerWinToStandUpEvent = null;
        }
        animationManager.animationState = animationManager.StandUp;
        yield return new WaitForSeconds(1f);
        animationManager.animationState = animationManager.Opening;
        yield return new WaitForSeconds(ModelData.Instance.GetKaiChangTime(GameData.Instance.selectedModelId));
        playerAnimation.Stop();
        animationManager.animationState =animationManager.StandUp;
    }

    //设置角色在当前跑道的位置
    public void SetPlayerPostion(RoadPosition pos)
    {
        roadPositionRun = pos;
        switch (roadPositionRun)
        {
            case RoadPosition.Left: transform.localPosition = new Vector3(leftSideX, 0, transform.localPosition.z);
                break;
            case RoadPosition.Middle: transform.localPosition = new Vector3(0, 0, transform.localPosition.z);
                break;
            case RoadPosition.Right: transform.localPosition = new Vector3(rightSideX, 0, transform.localPosition.z);
                break;
        }
    }

    //设置角色的操作方向
    public void SetPlayerInput(DirectionInput input)
    {
        // The command is used on the next UpdateAction frame. When key input is on and no key is
        // armed, KeyInput clears it first.
        directInput = input;
    }

    /// <summary>
    /// Only colliders tagged "Item" count. Items whose isUseAbsorbing is set are skipped here, so
    /// this trigger does not call their GetItem.
    /// </summary>
    private void OnTriggerEnter(Collider col)
    {
        //主角在奔跑中获得道具时调用
        if (col.CompareTag("Item"))
        {
            item = col.GetComponent<ItemBase>();
            if (item.isUseAbsorbing)
            {
                return;
            }
            item.GetItem();
        }
    }

	/// <summary>
	/// 角色受伤
	/// </summary>
	/// <param name="isMovingObstacle">是否撞到单向移动障碍</param>
    public void PlayDieAction(bool isMovingObstacle)
    {
        if(isMovingObstacle)
        {
            animationManager.animationState = animationManager.Dead2;
        }
        else
        {
            animationManager.animationState = animationManager.Dead1;
        }
    }
    //角色一直奔跑的状态
    private IEnumerator UpdateAction()
    {
        // The order in each frame matters. Input is read first so CheckLane answers it in the same
        // frame, and CheckLane sets direction before MoveForward uses it. The camera follows after
        // the move.
        while (GameData.Instance.PlayerHP > 0)
        {
            // While paused the coroutine just yields and nothing moves, so frames are not stored
            // up.
            while (GameData.Instance.IsPause)
            {
                yield return 0;
            }
            if (keyInput && !GameData.Instance.isWin)
            {
                KeyInput();
            }
            if (touchInput && !GameData.Instance.isWin)
            {
                DirectionAngleInput();
            }
            //车道切换
            CheckLane();
            //前进
            MoveForward();
            //摄像机跟随
            CameraController.Instance.MoveForward();
            yield return 0;
        }
        // Once HP reaches zero the player slides back and IsDead is set; this coroutine then ends.
        StartCoroutine(MoveBack());
        GameData.Instance.IsDead = true;
    }

    #region dead
    private IEnumerator MoveBack()
    {
        // The target is 2 units behind. At 60 fps the lerp factor 10 * deltaTime is about 0.167,
        // so the gap falls below 0.05 after about 21 frames, or 0.35 s. The move also sets y to 0.
        float z = transform.position.z - 2;
        bool complete = false;
        while (!complete)
        {
            transform.position = Vector3.Lerp(transform.position, new Vector3(transform.position.x,0, z), 10 * Time.deltaTime);
            if (transform.position.z - z < 0.05f)
            {
                complete = true;
            }
            yield return 0;
        }
        yield return 0;
    }
    #endregion

    private void Jump()
    {
        // Random.Range with int arguments leaves out the upper bound, so jumpIndex is 1 or 2: 1
        // plays Jump1 and 2 plays Jump2.
        int jumpIndex = UnityEngine.Random.Range(1, 3);
        if (jumpIndex <= 1)
        {
            animationManager.animationState = animationManager.Jump1;
        }
        else if (jumpIndex <= 2)
        {
            animationManager.animationState = animationManager.Jump2;
        }
        // MoveForward zeroes runDirection before calling this, so the jump starts at exactly 7 up.
        // With gravity 20 it peaks after 0.35 s at 7² / 40 ≈ 1.23 units.
        runDirection.y += jumpValue;
        AudioManger.Instance.PlaySound(AudioManger.SoundName.Jump);
        // Uses up the Up command so a single press gives a single jump.
        directInput = DirectionInput.Null;
    }

    //快速地落下
    private void QuickGround()
    {
        // Subtracts 21 from the vertical velocity, which drives the player down far faster than
        // gravity alone.
        runDirection.y -= jumpValue * 3;
        playerAnimation.Stop();
        animationManager.animationState = animationManager.Roll;
    }

    private void MoveForward()
    {
        // Read again each frame, so speed-up, enlarge and take-off changes to GameData.runSpeed
        // apply at once.
        runSpeed = GameData.Instance.runSpeed;
        //判断角色是否处于弹飞状态
        if (GameData.Instance.CurPlayerState == PlayerState.SpringJump)
        {
            GameData.Instance.CurPlayerState = PlayerState.SpringJumping;
            runDirection = Vector3.zero;
            TakeOff();
        }

        //判断角色是否处于以冲刺状态向空中飞翔状态
        if (!IsFlying && GameData.Instance.CurPlayerState == PlayerState.PreFly)
        {
            IsFlying = true;
            runDirection = Vector3.zero;
            Fly();
        }

        //角色不是吸铁石的吸取状态，没有处于飞机模式，没有加速，没有弹簧弹飞
        if (characterController.isGrounded)
        {
            if (directInput == DirectionInput.Up)
            {
                runDirection = Vector3.zero;
                Jump();
            } 
        }
        else
        {
            // Quick landing is allowed only when not spring-jumping or flying.
            if (GameData.Instance.CurPlayerState != PlayerState.SpringJumping &&
                GameData.Instance.CurPlayerState != PlayerState.Fly &&
                GameData.Instance.CurPlayerState != PlayerState.PreFly &&
                GameData.Instance.CurPlayerState != PlayerState.LastFly &&
               directInput == DirectionInput.Down)
            {
                QuickGround();            
            }
            // During fly animations gravity pulls until the upward speed reaches 0; then it is
            // clamped and switched off, so the player hovers. Fly's 15.5 rises for 0.775 s, about
            // 6 units, and EndFly turns gravity back on.
            if (animationManager.animationState == animationManager.Fly || animationManager.animationState == animationManager.FlyTurnLeft || animationManager.animationState == animationManager.FlyTurnRight)
            {
                if (isGrative)
                {
                    runDirection.y -= gravity * Time.deltaTime;
                }
                if (runDirection.y <= 0)
                {
                    isGrative = false;
                    runDirection.y = 0;
                }
            }
            else
            {
                runDirection.y -= gravity * Time.deltaTime;
            }
        }
        // Reads collisionFlags from the previous Move, before this frame's Move replaces them.
        CheckSideCollision();
        // Forward speed is put back each frame instead of adding up, while y keeps its jump and
        // gravity velocity from frame to frame.
        runDirection.z = 0;
        runDirection += transform.TransformDirection(Vector3.forward * runSpeed);
        // The lane steering in direction is added here, and the sum times deltaTime gives this
        // frame's movement.
        runDirectionByTime = (runDirection + direction) * Time.deltaTime;
        characterController.Move(runDirectionByTime);
        // RunDistance grows by the forward movement actually asked of the controller this frame.
        GameData.Instance.RunDistance += runDirectionByTime.z;
        // Runs every 40th frame, so the score rate depends on frame rate: at 60 fps that is 1.5
        // checks a second, or 15 points a second. The fall check below y = -10 also runs only on
        // those frames.
        if (!GameData.Instance.isWin && Time.frameCount % 40 == 0)
        {
            GameData.Instance.ScoreCount += 10;
            //怕玩家死机
            if (transform.position.y < -10)
            {
                LoadingPage.Instance.LoadScene("UIScene");
            }
        }
    }

    //角色车道转换检测
    private void CheckLane()
    {
        //当主角在中间跑道
        if (roadPositionRun == RoadPosition.Middle)
        {
            //当按下D或者右键时
            if (directInput == DirectionInput.Right)
            {
                //切换跑道
                if (animationManager.animationState == animationManager.Run || animationManager.animationState == animationManager.TurnRight || animationManager.animationState == animationManager.TurnLeft)
                {
                    playerAnimation.Stop();
                    animationManager.animationState = animationManager.TurnRight;
                }
                else if (animationManager.animationState == animationManager.Fly || animationManager.animationState == animationManager.FlyTurnLeft || animationManager.animationState == animationManager.FlyTurnRight)
                {
                    animationManager.animationState = animationManager.FlyTurnRight;
                }
                roadPositionRun = RoadPosition.Right;
                directInput = DirectionInput.Null;
                AudioManger.Instance.PlaySound(AudioManger.SoundName.Move);
            }
            else if (directInput == DirectionInput.Left)
            {

                if (animationManager.animationState == animationManager.Run || animationManager.animationState == animationManager.TurnRight || animationManager.animationState == animationManager.TurnLeft)
                {
                    playerAnimation.Stop();
                    animationManager.animationState = animationManager.TurnLeft;
                }
                else if (animationManager.animationState == animationManager.Fly || animationManager.animationState == animationManager.FlyTurnLeft || animationManager.animationState == animationManager.FlyTurnRight)
                {
                    animationManager.animationState = animationManager.FlyTurnLeft;
                }
                roadPositionRun = RoadPosition.Left;
                directInput = DirectionInput.Null;
                AudioManger.Instance.PlaySound(AudioManger.SoundName.Move);
            }

            // Heading to the middle, the player moves at full turnSpeed until within ±0.5, then
            // directly eases to x = 0 at a factor of 6 * deltaTime. From x = 1.8 at 12 units/s,
            // the dead zone is reached in about 0.11 s.
            if (transform.position.x > 0.5f)
            {
                direction = new Vector3(-turnSpeed, 0, 0);
            }
            else if (transform.position.x < -0.5f)
            {
                direction = new Vector3(turnSpeed, 0, 0);
            }
            else
            {
                direction = Vector3.zero;
                // Reaching the target lane clears the side-bump lock so another bump can send the
                // player back.
                checkSideCollision = false;
                transform.position = Vector3.Lerp(transform.position, new Vector3(0, transform.position.y, transform.position.z), 6 * Time.deltaTime); ;
            }
        }
        else if (roadPositionRun == RoadPosition.Left)
        {
            // The left lane only takes Right and the right lane only takes Left; a command toward
            // the outside is ignored but is not cleared here.
            if (directInput == DirectionInput.Right)
            {
                if (animationManager.animationState == animationManager.Run || animationManager.animationState == animationManager.TurnRight || animationManager.animationState == animationManager.TurnLeft)
                {
                    playerAnimation.Stop();
                    animationManager.animationState = animationManager.TurnRight;
                }
                else if (animationManager.animationState == animationManager.Fly || animationManager.animationState == animationManager.FlyTurnLeft || animationManager.animationState == animationManager.FlyTurnRight)
                {
                    animationManager.animationState = animationManager.FlyTurnRight;
                }
                roadPositionRun = RoadPosition.Middle;
                directInput = DirectionInput.Null;
                AudioManger.Instance.PlaySound(AudioManger.SoundName.Move);
            }
            // The player keeps full steering speed until it passes the lane's x, then eases onto
            // it.
            if (transform.position.x > leftSideX)
            {
                direction = new Vector3(-turnSpeed, 0, 0);
            }
            else
            {
                direction = Vector3.zero;
                checkSideCollision = false;
                transform.position = Vector3.Lerp(transform.position, new Vector3(leftSideX, transform.position.y, transform.position.z), 6 * Time.deltaTime); ;
            }
        }
        else if (roadPositionRun == RoadPosition.Right)
        {
            if (directInput == DirectionInput.Left)
            {
                if (animationManager.animationState == animationManager.Run || animationManager.animationState == animationManager.TurnRight || animationManager.animationState == animationManager.TurnLeft)
                {
                    playerAnimation.Stop();
                    animationManager.animationState = animationManager.TurnLeft;
                }
                else if (animationManager.animationState == animationManager.Fly || animationManager.animationState == animationManager.FlyTurnLeft || animationManager.animationState == animationManager.FlyTurnRight)
                {
                    animationManager.animationState = animationManager.FlyTurnLeft;
                }
                roadPositionRun = RoadPosition.Middle;
                directInput = DirectionInput.Null;
                AudioManger.Instance.PlaySound(AudioManger.SoundName.Move);
            }
            if (transform.position.x < rightSideX)
            {
                direction = new Vector3(turnSpeed, 0, 0);
            }
            else
            {
                direction = Vector3.zero;
                checkSideCollision = false;
                transform.position = Vector3.Lerp(transform.position, new Vector3(rightSideX, transform.position.y, transform.position.z), 6 * Time.deltaTime);
            }
        }
        // Rolling is blocked during spring and fly states. This check comes after the lane code,
        // so steering still works in those states.
        if (GameData.Instance.CurPlayerState == PlayerState.SpringJump || GameData.Instance.CurPlayerState == PlayerState.SpringJumping
            || GameData.Instance.CurPlayerState == PlayerState.Fly || GameData.Instance.CurPlayerState == PlayerState.PreFly 
            || GameData.Instance.CurPlayerState == PlayerState.LastFly)
        {
            return;
        }
        // A grounded Down is used up here as a roll before MoveForward runs. An airborne Down is
        // left for MoveForward's quick landing.
        if (directInput == DirectionInput.Down && characterController.isGrounded)
        {
            playerAnimation.Stop();
            animationManager.animationState = animationManager.Roll;
            directInput = DirectionInput.Null;
            AudioManger.Instance.PlaySound(AudioManger.SoundName.Roll);
        }
    }

    //角色侧面障碍物检测
    private void CheckSideCollision()
    {
        if (roadPositionRun == RoadPosition.Right)
        {
            if (characterController.collisionFlags == (CollisionFlags.Sides | CollisionFlags.Below) || characterController.collisionFlags == CollisionFlags.Sides)
            {
                if (transform.position.x < 1.75f && !checkSideCollision)
                {
                    roadPositionRun = RoadPosition.Middle;
                    checkSideCollision = true;
                }
            }
        }
        // In one frame only one send-back can happen. The right-lane branch sets Middle and the
        // lock, so the Middle block below is then skipped by !checkSideCollision.
        if (roadPositionRun == RoadPosition.Left)
        {
            if (characterController.collisionFlags == (CollisionFlags.Sides | CollisionFlags.Below) || characterController.collisionFlags == CollisionFlags.Sides)
            {
                if (transform.position.x > -1.75f && !checkSideCollision)
                {
                    roadPositionRun = RoadPosition.Middle;
                    checkSideCollision = true;
                }
            }
        }

        if (roadPositionRun == RoadPosition.Middle)
        {
            if (characterController.collisionFlags == (CollisionFlags.Sides | CollisionFlags.Below) || characterController.collisionFlags == CollisionFlags.Sides)
            {
                if (transform.position.x < -0.05f && !checkSideCollision)
                {
                    roadPositionRun = RoadPosition.Left;
                    checkSideCollision = true;
                }
                else if (transform.position.x > 0.05f && !checkSideCollision)
                {
                    roadPositionRun = RoadPosition.Right;
                    checkSideCollision = true;
                }
            }
        }

        // The lock holds for up to 1 s or until CheckLane reaches the target lane, which stops
        // repeat bounces off the same obstacle.
        if (checkSideCollision)
        {
            countDeleyInput += Time.deltaTime;
            if (countDeleyInput >= 1f)
            {
                checkSideCollision = false;
                countDeleyInput = 0;
            }
        }
    }

    #region For Key 

    /// <summary>
    /// Any key press arms the reader. Lanes and roll disarm at once, while Up disarms after 0.2 s
    /// through CancleActiveInput, so a held W keeps sending Up for that long.
    /// </summary>
    private void KeyInput()
    {
        if (GameData.Instance.IsPause)
        {
            return;
        }
        if (!isCanTouch)
        {
            return;
        }

        if (Input.anyKeyDown)
        {
            activeInput = true;
        }

        if (activeInput)
        {
            //向左
            if (Input.GetKey(KeyCode.A) || Input.GetKey(KeyCode.LeftArrow))
            {
                directInput = DirectionInput.Left;
                activeInput = false;
            }
            //向右
            else if (Input.GetKey(KeyCode.D) || Input.GetKey(KeyCode.RightArrow))
            {
                directInput = DirectionInput.Right;
                activeInput = false;
            }
            //跳起
            else if (Input.GetKey(KeyCode.W) || Input.GetKey(KeyCode.UpArrow))
            {
                // While Enlarge is active, jump and roll keys return without setting or clearing
                // anything.
                if (GameData.Instance.CurPlayerState == PlayerState.Enlarge)
                {
                    return;
                }
                directInput = DirectionInput.Up;
                StartCoroutine("CancleActiveInput");
            }
            //滚动
            else if (Input.GetKey(KeyCode.S) || Input.GetKey(KeyCode.DownArrow))
            {
                if (GameData.Instance.CurPlayerState == PlayerState.Enlarge)
                {
                    return;
                }
                directInput = DirectionInput.Down;
                activeInput = false;
            }
            //开启吸铁石
            else if (Input.GetKey(KeyCode.C))
            {
                StartMagnetCheck(GameData.MagnetUseTime);
            }
            //开启必杀技
            else if (Input.GetKey(KeyCode.B))
            {
                StartMustKillSkill(GameData.MustKillDistance);
            }
            //开启跑车
            else if (Input.GetKey(KeyCode.J))
            {
                StartSpeedUp(GameData.SpeedUpTime);
            }
            //胜利
            else if (Input.GetKey(KeyCode.I))
            {
                MissionState.Instance.Win();
            }
            //震动
            else if (Input.GetKey(KeyCode.Q))
            {
                CameraFollow.Instance.ActiveShake();
            }
            else if (Input.GetKey(KeyCode.E))
            {
                PlayerInfo.Instance.CheckAndStartEnlarge();
            }
            //开启飞机
            else if (Input.GetKeyDown(KeyCode.F))
            {
                StartFly(GameData.AircraftTime);
            }
            //弹飞
            else if (Input.GetKeyDown(KeyCode.P))
            {
                StartTakeOff(GameData.SpringJumpSpeed, transform.position);
            }
        }
        else
        {
            // When nothing is armed the command is cleared every frame. With key input on, this
            // also wipes any SetPlayerInput value before CheckLane reads it.
            directInput = DirectionInput.Null;
        }
    }

    private IEnumerator CancleActiveInput()
    {
        // Started by name and never stopped, so each Up press runs its own 0.2 s timer.
        yield return new WaitForSeconds(0.2f);
        activeInput = false;
    }
    #endregion

    #region For Touch 
    /// <summary>
    /// A touch down records the start point. While the touch is held, the first move past 10 pixels
    /// becomes one command, and releasing clears everything.
    /// </summary>
    private void DirectionAngleInput()
    {
        if (GameData.Instance.IsPause)
        {
            return;
        }
        if (!isCanTouch)
        {
            return;
        }

        if (Input.GetMouseButtonDown(0))
        {
            currentPos = Input.mousePosition;
            activeInput = true;
        }
        if (Input.GetMouseButton(0) && activeInput)
        {
            // GetAngle gives only the slope, so the sign of dx picks the meaning. Left of start, a
            // positive angle means down and a negative one means up: (100,100) to (80,150) gives
            // atan(-2.5) ≈ -68.2 and sends Up.
            float angle = GetAngle(currentPos, Input.mousePosition);
            if (Input.mousePosition.x - currentPos.x > 10)
            {
                if (angle < 45 && angle > -45)
                {
                    directInput = DirectionInput.Right;
                    activeInput = false;
                    
                }
                else if (angle >= 45)
                {
                    if (GameData.Instance.CurPlayerState == PlayerState.Enlarge)
                    {
                        return;
                    }
                    directInput = DirectionInput.Up;
                    activeInput = false;
                   
                }
                else if (angle <= -45)
                {
                    if (GameData.Instance.CurPlayerState == PlayerState.Enlarge)
                    {
                        return;
                    }
                    directInput = DirectionInput.Down;
                    activeInput = false;
                   
                }
            }
            else if (Input.mousePosition.x - currentPos.x < -10)
            {
                if (angle < 45 && angle > -45)
                {
                    directInput = DirectionInput.Left;
                    activeInput = false;
                   
                }
                else if (angle >= 45)
                {
                    if (GameData.Instance.CurPlayerState == PlayerState.Enlarge)
                    {
                        return;
                    }
                    directInput = DirectionInput.Down;
                    activeInput = false;
                   
                }
                else if (angle <= -45)
                {
                    if (GameData.Instance.CurPlayerState == PlayerState.Enlarge)
                    {
                        return;
                    }
                    directInput = DirectionInput.Up;
                    activeInput = false;
                  
                }
            }
            else if (Input.mousePosition.y - currentPos.y > 10)
            {
                if (Input.mousePosition.x - currentPos.x > 0)
                {
                    if (angle > 45 && angle <= 90)
                    {
                        if (GameData.Instance.CurPlayerState == PlayerState.Enlarge)
                        {
                            return;
                        }
                        directInput = DirectionInput.Up;
                        activeInput = false;
                    }
                    else if ((angle <= 45 && angle >= -45))
                    {
                        directInput = DirectionInput.Right;
                        activeInput = false;
                    }
                }
                else if (Input.mousePosition.x - currentPos.x < 0)
                {
                    if (angle < -45 && angle >= -89)
                    {
                        if (GameData.Instance.CurPlayerState == PlayerState.Enlarge)
                        {
                            return;
                        }
                        directInput = DirectionInput.Up;
                        activeInput = false;
                    }
                    else if ((angle >= -45))
                    {
                        directInput = DirectionInput.Left;
                        activeInput = false;
                    }
                }
            }
            else if (Input.mousePosition.y - currentPos.y < -10)
            {

                if (Input.mousePosition.x - currentPos.x > 0)
                {
                    if (angle > -89 && angle < -45)
                    {
                        if (GameData.Instance.CurPlayerState == PlayerState.Enlarge)
                        {
                            return;
                        }
                        directInput = DirectionInput.Down;
                        activeInput = false;
                    }
                    else if (angle >= -45)
                    {
                        directInput = DirectionInput.Right;
                        activeInput = false;
                    }
                }
                else if (Input.mousePosition.x - currentPos.x < 0)
                {
                    if (angle > 45 && angle < 89)
                    {
                        if (GameData.Instance.CurPlayerState == PlayerState.Enlarge)
                        {
                            return;
                        }
                        directInput = DirectionInput.Down;
                        activeInput = false;
                    }
                    else if (angle <= 45)
                    {
                        directInput = DirectionInput.Left;
                        activeInput = false;
                    }
                }
            }
        }
        // Releasing clears both the command and the arm, so a swipe that never passed 10 pixels
        // does nothing.
        if (Input.GetMouseButtonUp(0))
        {
            directInput = DirectionInput.Null;
            activeInput = false;
        }
    }
    #endregion
    
    #region GetAngle In Touch
    public static float GetAngle(Vector3 from, Vector3 to)
    {
        // The result is atan(dy/dx) in degrees, always between -90 and 90. It gives the slope
        // only, not the quadrant, so callers must check the sign of dx themselves. Example:
        // (100,100) to (130,160) gives atan(60/30) = 63.4, and (100,100) to (70,40) gives the same
        // 63.4.
        float dy = to.y - from.y;
        float dx = to.x - from.x;
        return RadToDegree(Mathf.Atan(dy / dx));
    }
    /// <summary>
    /// For example π/4 radians becomes 45 degrees.
    /// </summary>
    public static float RadToDegree(float radian)
    {

        return radian * 180 / Mathf.PI;
    }
    #endregion

    #region PlayerEffects
    /// <summary>
    /// Pushes the player away from the side the monster appears on. Right monster: near the right
    /// lane go to Middle, near the center go Left. Left monster does the mirror. A player between
    /// these spots, or in Enlarge, is left alone.
    /// </summary>
    public void SuperMonsterEffect(SuperMosterPos pos)
    {
        if (GameData.Instance.CurPlayerState == PlayerState.Enlarge)
        {
            return;
        }
        if (pos == SuperMosterPos.RoadRight)
        {
            if (Mathf.Abs(transform.position.x - rightSideX) < 0.5f)
            {
                roadPositionRun = RoadPosition.Middle;
            }
            else if (Mathf.Abs(transform.position.x) < 0.5f)
            {
                roadPositionRun = RoadPosition.Left;
;
            }
        }
        else
        {
            if (Mathf.Abs(transform.position.x - leftSideX) < 0.5f)
            {
                roadPositionRun = RoadPosition.Middle;
            }
            else if (Mathf.Abs(transform.position.x) < 0.5f)
            {
                roadPositionRun = RoadPosition.Right;
            }
        }
    }

    /// <summary>
    /// Restarts the 0.7 s window each call, so overlapping calls lengthen it rather than stacking
    /// coroutines.
    /// </summary>
    public void StartRemoveObstacle()
    {
        StopCoroutine("CancleRemoveObstacle");
        startRemoveObstacleTime = 0.7f;
        reduceHideItem.SetActive(true);
        reduceHideItem.collider.enabled = true;
        isReduceHideItem = true;
        reduceHideItem.transform.GetChild(0).GetComponent<ParticleSystem>().Play();
        StartCoroutine("CancleRemoveObstacle");
    }

    /// <summary>
    /// Unlike the other countdowns, this one keeps running while GameData is paused.
    /// </summary>
    private IEnumerator CancleRemoveObstacle()
    {
        while (startRemoveObstacleTime > 0)
        {
            startRemoveObstacleTime -= Time.deltaTime;
            if (startRemoveObstacleTime < 0.6f)
            {
                reduceHideItem.collider.enabled = false;
            }
            yield return 0;
        }
        reduceHideItem.transform.GetChild(0).GetComponent<ParticleSystem>().Stop();
        reduceHideItem.SetActive(false);
        isReduceHideItem = false;
    }

    public void PlayGetCoinParticle()
    {
        getCoinParticle.Play();
    }

    /// <summary>
    /// The prop particle plays only at high quality settings.
    /// </summary>
    public void PlayGetNewPropParticle()
    {
        if (QualitySetting.IsHighQuality)
        {
            getNewPropParticle.Play();
        }
    }

    public void PlayGetNLDouParticle()
    {
        getNengLiangDouParticle.Play();
    }

    /// <summary>
    /// The objects are activated before Play and stopped before being deactivated, in that order in
    /// both methods.
    /// </summary>
    private void PlayMagnetParticle()
    {
        magnetHeadParticle.gameObject.SetActive(true);
        magnetBodyParticle.gameObject.SetActive(true);
        magnetBodyParticle.Play();
        magnetHeadParticle.Play();
    }

    private void StopMagnetParticle()
    {
        magnetBodyParticle.Stop();
        magnetHeadParticle.Stop();
        magnetHeadParticle.gameObject.SetActive(false);
        magnetBodyParticle.gameObject.SetActive(false);
    }

    private void PlayFlyParticle()
    {
        StartCoroutine(DelayAppear());
    }

    /// <summary>
    /// The fly particle appears 0.2 s after StartFly.
    /// </summary>
    private IEnumerator DelayAppear()
    {
        yield return new WaitForSeconds(0.2f);
        flyParticle.gameObject.SetActive(true);
        flyParticle.Play();
    }

    private void StopFlyParticle()
    {
        flyParticle.Stop();
        flyParticle.gameObject.SetActive(false);
    }

    #endregion

    #region Item Effect Start/Cancle
    #region Enlarge
    /// <summary>
    /// Pauses the game while the model grows from 0.4 to 0.8 scale over 1 s, so movement and
    /// pause-aware countdowns, including the shield's, freeze. EnlargeAnimEnd unpauses when the
    /// tween ends.
    /// </summary>
    public void Enlarge()
    {
        playerAnimation.Stop();
        animationManager.animationState = animationManager.PreAcceleration;
        GameData.Instance.IsPause = true;
        StartCoroutine(EnlargeAnimUpdate());
        HOTween.To(modleTran, 1, new TweenParms()
          .Prop("localScale", playerOrigScale*2)
          .Ease(EaseType.EaseInBounce)
          .OnComplete(EnlargeAnimEnd));
       
        // The player is placed in the middle lane at once, with x set to 0 and the target lane set
        // to match.
        transform.position = new Vector3(0, transform.position.y, transform.position.z);
        roadPositionRun = RoadPosition.Middle;
        // Only the shield's visual is hidden; isProtectShield stays true, and Recovery shows it
        // again.
        if (CheckProtectShield())
        {
            HideProtectShield();
        }
    }

    /// <summary>
    /// The body starts shown and toggles five times at 0.1 s steps, then is forced visible, with
    /// enlargeCheck turned on after about 0.5 s. WaitForSeconds ignores GameData's pause flag, so
    /// this runs during the tween.
    /// </summary>
    private IEnumerator EnlargeAnimUpdate()    {
        AudioManger.Instance.PlaySound(AudioManger.SoundName.AotemanToBig);
     
        playerBody.SetActive(true);
        for (int i = 0; i < 5; i++)
        {
            if (playerBody.activeInHierarchy)
            {
                playerBody.SetActive(false);
            }
            else
            {
                playerBody.SetActive(true);
            }
            yield return new WaitForSeconds(0.1f);
        }
        playerBody.SetActive(true);
        enlargeCheck.SetActive(true);
    }

    private void EnlargeAnimEnd()
    {
        GameData.Instance.IsPause = false;
        // Stops any running speed-up so its end cannot reset runSpeed during the enlarged phase;
        // the enlarged speed is 1.5 × origRunSpeed.
        StopCoroutine("CancleSpeedUp");
        GameData.Instance.runSpeed = GameData.Instance.origRunSpeed * 1.5f;
        animationManager.animationRunSpeed = 1.1f;
        speedUpParticle.gameObject.SetActive(true);
        speedUpParticle.Play();
        if (QualitySetting.IsHighQuality)
        {
            bianShenParticle.gameObject.SetActive(true);
            bianShenParticle.Play();
        }
    }

    /// <summary>
    /// Undoes Enlarge at once: scale, speed and effects go back and enlargeCheck is turned off. The
    /// short remove-obstacle window is then started.
    /// </summary>
    public void Recovery()
    {
        modleTran.localScale =playerOrigScale;
        GameData.Instance.runSpeed = GameData.Instance.origRunSpeed;
        animationManager.animationRunSpeed = 1f;
        speedUpParticle.Stop();
        speedUpParticle.gameObject.SetActive(false);
        if (QualitySetting.IsHighQuality)
        {
            bianShenParticle.Stop();
            bianShenParticle.gameObject.SetActive(false);
        }
        enlargeCheck.SetActive(false);
        StartRemoveObstacle();
        if (CheckProtectShield())
        {
            protectShield.SetActive(true);
        }
    }

    #endregion

    #region MustKill
    /// <summary>
    /// Only one skill object exists at a time. A still-active earlier one has its particle stopped
    /// and is returned to the pool before a new one is spawned at the player's z.
    /// </summary>
    public void StartMustKillSkill(float distance)
    {
        AudioManger.Instance.PlaySound(AudioManger.SoundName.KillSkill);
        PlayerUI.Instance.MustKillItemData.ShowClippedEffect();
        IsMustKillong = true;
        if (itemPool == null)
        {
            itemPool = PathologicalGames.PoolManager.Pools["ItemPool"];
        }
        StopCoroutine("CancleMustKillSkill");
        if (mustKillSkill != null && mustKillSkill.gameObject.activeSelf)
        {
            particleEffect.Stop();
            particleEffect.gameObject.SetActive(false);
            itemPool.Despawn(mustKillSkill);
            AudioManger.Instance.StopSound(AudioManger.SoundName.KillSkill);
        }
        mustKillSkill = itemPool.Spawn("MustKillSkill");
        mustKillSkill.gameObject.SetActive(true);
        mustKillSkill.localPosition = new Vector3(0, 0, transform.position.z);
        mustKillDistance = distance;
        // The model kind picks the skill variant and its particle child; kinds 2, 3 and 5 also get
        // a fixed start offset.
        if (IDTool.GetModleKind(PlayerData.Instance.GetSelectedModel()) == 1)
        {
            curMustkill = MustKillKind.Mustkill1;
            particleEffect = mustKillSkill.GetChild(0).GetComponent<ParticleSystem>();
        }
        else if (IDTool.GetModleKind(PlayerData.Instance.GetSelectedModel()) == 2)
        {
            curMustkill = MustKillKind.MustKill2;
            particleEffect = mustKillSkill.GetChild(1).GetComponent<ParticleSystem>();
            particleEffect.transform.localPosition = new Vector3(0, 0, 23);

        }
        else if (IDTool.GetModleKind(PlayerData.Instance.GetSelectedModel()) == 3)
        {
            curMustkill = MustKillKind.MustKill3;
            particleEffect = mustKillSkill.GetChild(2).GetComponent<ParticleSystem>();
            particleEffect.transform.localPosition = new Vector3(-0.8f, 1.563057f, 20);

        }
        else if (IDTool.GetModleKind(PlayerData.Instance.GetSelectedModel()) == 4)
        {
            curMustkill = MustKillKind.MustKill4;
            particleEffect = mustKillSkill.GetChild(3).GetComponent<ParticleSystem>();

        }
        else if (IDTool.GetModleKind(PlayerData.Instance.GetSelectedModel()) == 5)
        {
            curMustkill = MustKillKind.MustKill5;
            particleEffect = mustKillSkill.GetChild(4).GetComponent<ParticleSystem>();
            particleEffect.transform.localPosition = new Vector3(-0.2314103f, -0.1571474f, 14);
        }
        particleEffect.gameObject.SetActive(true);
        particleEffect.Play();
        StartCoroutine("CancleMustKillSkill");
        animationManager.animationState = animationManager.JiNeng2;
    }

    /// <summary>
    /// The object moves at 4 × runSpeed: at runSpeed 10 and 60 fps that is about 0.67 units a
    /// frame. IsMustKillong clears after mustKillDistance, and the object returns to the pool after
    /// 3 × that distance.
    /// </summary>
    private IEnumerator CancleMustKillSkill()
    {

        Vector3 distance = Vector3.zero;
        while (distance.z < mustKillDistance * 3f)
        {
            if (distance.z > mustKillDistance)
            {
                IsMustKillong = false;
            }
            while (GameData.Instance.IsPause)
            {
                yield return 0;
            }
            distance += GameData.Instance.runSpeed * 4f * Time.deltaTime * Vector3.forward;
            mustKillSkill.transform.localPosition += GameData.Instance.runSpeed * 4f * Time.deltaTime * Vector3.forward;
            // For kinds 5, 2 and 3 the particle is moved back by the same step the parent moves
            // forward, so it stays put while the object sweeps ahead.
            if (curMustkill == MustKillKind.MustKill5)
            {
                particleEffect.transform.localPosition -= GameData.Instance.runSpeed * 4f * Time.deltaTime * Vector3.forward;
            }
            else if (curMustkill == MustKillKind.MustKill2)
            {
                particleEffect.transform.localPosition -= GameData.Instance.runSpeed * 4f * Time.deltaTime * Vector3.forward;
            }
            else if (curMustkill == MustKillKind.MustKill3)
            {
                particleEffect.transform.localPosition -= GameData.Instance.runSpeed * 4f * Time.deltaTime * Vector3.forward;
            }
            yield return 0;
        }
        particleEffect.Stop();
        particleEffect.gameObject.SetActive(false);
        itemPool.Despawn(mustKillSkill);
        AudioManger.Instance.StopSound(AudioManger.SoundName.KillSkill);
    }
    #endregion

    #region StartFly
    /// <summary>
    /// Restarts the flight timer and plays the PreFly animation. The upward push itself comes later
    /// from MoveForward, once GameData reports PreFly.
    /// </summary>
    public void StartFly(float time)
    {
        PlayFlyParticle();
        AudioManger.Instance.PlaySound(AudioManger.SoundName.Fly);
        StopCoroutine("EndFly");
        flyTime = time;
        playerAnimation.Stop();
        animationManager.animationState = animationManager.PreFly;
        StartCoroutine("EndFly");
    }

    private void Fly()
    {
        // Sets, rather than adds, the upward velocity, because MoveForward zeroes runDirection
        // just before calling this.
        runDirection.y = 15.5f;
    }

    private IEnumerator EndFly()
    {
        while (flyTime > 0)
        {
            while (GameData.Instance.IsPause)
            {
                yield return 0;
            }
            flyTime -= Time.deltaTime;
            yield return 0;
        }
        // When the timer ends the LastFly animation plays, gravity comes back and the next flight
        // may push upward again.
        animationManager.animationState = animationManager.LastFly;
        isGrative = true;
        IsFlying = false;
        StopFlyParticle();
    }
    #endregion

    #region Magnet

    /// <summary>
    /// The magnet and shield timer bars share two slots at y -420 and -340. The magnet bar takes
    /// whichever slot the shield bar does not hold, or -420 when the shield bar is hidden.
    /// </summary>
    public void StartMagnetCheck(float time)
    {
        if (PlayerUI.Instance.ProtectOnceTimeProgress.gameObject.activeSelf)
        {
            if (PlayerUI.Instance.ProtectOnceTimeProgress.transform.localPosition.y == -420)
            {
                PlayerUI.Instance.MagnetTimeProgress.transform.localPosition = new Vector3(-225, -340, 0);
            }
            else
            {
                PlayerUI.Instance.MagnetTimeProgress.transform.localPosition = new Vector3(-225, -420, 0);
            }
        }
        else
        {
            PlayerUI.Instance.MagnetTimeProgress.transform.localPosition = new Vector3(-225, -420, 0);
        }
        PlayerUI.Instance.MagnetItemData.ShowClippedEffect();
        PlayMagnetParticle();
        AudioManger.Instance.PlaySound(AudioManger.SoundName.Magnet);
        StopCoroutine("CancleMagnetCheck");
        magnetCheck.SetActive(true);
        magnetCheckTime = time;
        PlayerUI.Instance.MagnetTimeProgress.StartCountDown(magnetCheckTime);
        StartCoroutine("CancleMagnetCheck");
    }

    private IEnumerator CancleMagnetCheck()
    {
        // Loops while more than one frame's time remains, so the magnet ends once less than one
        // deltaTime is left.
        while (magnetCheckTime > Time.deltaTime)
        {
            while (GameData.Instance.IsPause)
            {
                yield return 0;
            }
            magnetCheckTime -= Time.deltaTime;
            yield return 0;
        }
        magnetCheck.SetActive(false);
        StopMagnetParticle();
    }
    #endregion

    #region Protect
    /// <summary>
    /// Called when the shield absorbs a hit. It drops the shield, opens the remove-obstacle window
    /// and, if more shield items are owned, raises a new shield 0.8 s later.
    /// </summary>
    public void ProtectShieldCollisionEffect()
    {
        this.isProtectShield = false;
        HideProtectShield();
        Instance.StartRemoveObstacle();
        if(PlayerData.Instance.GetItemNum(PlayerData.ItemType.ProtectShield)>0)
        {
            StartCoroutine(DelayProtectShieldCheck());
        }
    }

    private IEnumerator DelayProtectShieldCheck()
    {
        PlayerUI.Instance.ProtectOnceTimeProgress.StartCountDown(0.8f);
        yield return new WaitForSeconds(0.8f);
        ShowProtectShield(GameData.ProtectShieldTime * GameData.Instance.ProtectShieldTimeAddPercent);
    }

    /// <summary>
    /// Each call uses up one shield item and restarts the countdown. It does not check the item
    /// count itself; callers in this class check it first.
    /// </summary>
    public void ShowProtectShield(float time)
    {
        if (PlayerUI.Instance.MagnetTimeProgress.gameObject.activeSelf)
        {
            if (PlayerUI.Instance.MagnetTimeProgress.transform.localPosition.y == -420)
            {
                PlayerUI.Instance.ProtectOnceTimeProgress.transform.localPosition = new Vector3(-225f, -340, 0);
            }
            else
            {
                PlayerUI.Instance.ProtectOnceTimeProgress.transform.localPosition = new Vector3(-225f, -420, 0);
            }
        }
        else
        {
            PlayerUI.Instance.ProtectOnceTimeProgress.transform.localPosition = new Vector3(-225f, -420, 0);
        }
        
        this.isProtectShield = true;
        PlayerData.Instance.ReduceItemNum(PlayerData.ItemType.ProtectShield,1);
        PlayerUI.Instance.ShieldItemData.ShowClippedEffect();
        AudioManger.Instance.PlaySound(AudioManger.SoundName.Shield);
        protectShield.SetActive(true);
        protectShieldTime = time;
        StopCoroutine("CancleProtectShield");
        StartCoroutine("CancleProtectShield");
    }

    private IEnumerator CancleProtectShield()
    {

        while (protectShieldTime > 0)
        {
            while (GameData.Instance.IsPause)
            {
                yield return 0;
            }
            protectShieldTime -= Time.deltaTime;
            yield return 0;
        }
        protectShield.SetActive(false);
        isProtectShield = false;
    }

    /// <summary>
    /// Reports the flag only; the shield's visual can be hidden while this still returns true.
    /// </summary>
    public bool CheckProtectShield()
    {
        return isProtectShield;
    }

    /// <summary>
    /// Only hides the visual and leaves isProtectShield and the countdown running.
    /// </summary>
    public void HideProtectShield()
    {
        protectShield.SetActive(false);
    }
    #endregion

    #region Invincible
    //开启无敌
    public void StartInvincible(float time)
    {
        // Stopping the old countdown first makes a new pickup replace the remaining time instead
        // of running two timers.
        StopCoroutine("CancleInvincible");
        invincibleTime = time;
        bodyShowCount = 0;
        GameData.Instance.isInvincible = true;
        StartCoroutine("CancleInvincible");
    }

    private IEnumerator CancleInvincible()
    {
        while (invincibleTime > 0)
        {
            while (GameData.Instance.IsPause)
            {
                yield return 0;
            }
            // The body is on layer 5 for frames 0 to 9 and layer 9 for frames 10 to 20, a 21-frame
            // cycle of about 0.35 s at 60 fps. It ends on layer 9.
            if (bodyShowCount < 10)
            {
                playerBody.layer = 5;
            }
            else
            {
                playerBody.layer = 9;
            }
            invincibleTime -= Time.deltaTime;
            bodyShowCount++;
            if (bodyShowCount > 20)
            {
                bodyShowCount = 0;
            }
            yield return 0;
        }
        GameData.Instance.isInvincible = false;
        playerBody.layer = 9;
    }
    #endregion

    #region TakeOff
    /// <summary>
    /// Resets speed to startRunSpeed, teleports to pos and sets the one-frame SpringJump trigger.
    /// The height argument also becomes the upward velocity in TakeOff, and takeOffTime = sqrt(2h /
    /// 20), so h = 10 gives 1 s.
    /// </summary>
    public void StartTakeOff(float height, Vector3 pos)
    {
        StopCoroutine("CancleTakeOff");
        GameData.Instance.runSpeed = GameData.Instance.startRunSpeed;
        GameData.Instance.CurPlayerState = PlayerState.SpringJump;
        takeOffHeight = height;
        playerAnimation.Stop();
        animationManager.animationState = animationManager.TakeOff;
        takeOffTime = Mathf.Sqrt(2 * height / gravity);
        StartCoroutine("CancleTakeOff");
        transform.position = pos;
        AudioManger.Instance.PlaySound(AudioManger.SoundName.HighJump);
    }

    private void TakeOff()
    {
        runDirection.y = takeOffHeight;
    }

    /// <summary>
    /// Counts takeOffTime down only while unpaused, then clears both take-off values.
    /// </summary>
    private IEnumerator CancleTakeOff()
    {
        float half = takeOffTime / 2;
        while (takeOffTime > 0)
        {
            while (GameData.Instance.IsPause)
            {
                yield return 0;
            }
            takeOffTime -= Time.deltaTime;
            yield return 0;
        }
        takeOffTime = 0;
        takeOffHeight = 0;
       
    }
    #endregion

    #region SpeedUp
    /// <summary>
    /// Doubles origRunSpeed and speeds the run animation to 1.3 until the countdown ends. Enlarge's
    /// EnlargeAnimEnd stops this countdown.
    /// </summary>
    public void StartSpeedUp(float time)
    {
        StopCoroutine("CancleSpeedUp");
        speedUpTime = time;
        GameData.Instance.runSpeed = GameData.Instance.origRunSpeed * 2f;
        animationManager.animationRunSpeed = 1.3f;
        speedUpParticle.gameObject.SetActive(true);
        speedUpParticle.Play();
        StartCoroutine("CancleSpeedUp");
        animationManager.animationState = animationManager.PreAcceleration;
    }

    private IEnumerator CancleSpeedUp()
    {
        while (speedUpTime > 0)
        {
            while (GameData.Instance.IsPause)
            {
                yield return 0;
            }
            speedUpTime -= Time.deltaTime;
            yield return 0;
        }
        // The speed goes back to origRunSpeed itself, not to whatever it was before the speed-up.
        GameData.Instance.runSpeed = GameData.Instance.origRunSpeed;
        animationManager.animationRunSpeed = 1f;
        speedUpParticle.Stop();
        speedUpParticle.gameObject.SetActive(false);
    }
    #endregion

    #region MultipleCoin
    /// <summary>
    /// Each call adds 1 to CoinMultiple but restarts one shared timer. Two pickups give 3, ending
    /// when the second one's time runs out.
    /// </summary>
    public void StartMultipleCoin(float time)
    {
        AudioManger.Instance.PlaySound(AudioManger.SoundName.CashMachine);
        GameData.Instance.CoinMultiple++;
        multipleCoinTime = time;
        StopCoroutine("CancleMultipleCoin");
        StartCoroutine("CancleMultipleCoin");
    }

    private IEnumerator CancleMultipleCoin()
    {
        while (multipleCoinTime > 0)
        {
            while (GameData.Instance.IsPause)
            {
                yield return 0;
            }
            multipleCoinTime -= Time.deltaTime;
            yield return 0;
        }
        // The multiplier is reset to 1 rather than reduced by one, which ends every stacked pickup
        // at once.
        GameData.Instance.CoinMultiple = 1;
       
    }
    #endregion
    #endregion
}
