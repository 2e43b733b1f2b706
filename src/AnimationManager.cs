/*
 * Drives the runner's legacy clips as a small state machine. animationState holds the current
 * step, and Update calls it once per frame unless the game is paused (with isNotPlayingModel
 * false) or the player is dead. Each step plays its clip and, once normalizedTime passes 0.95,
 * points animationState at the next step. A jump goes through fall1 and lowSpeedBuffer back to
 * Run, and preAcceleration goes through Acceleration and LastAcceleration back to Run. Steps also
 * write GameData's CurPlayerState and restore runSpeed to origRunSpeed on landing. Init must run
 * before any fall or LastFly step, since those read the PlayerController it finds.
 */
using UnityEngine;

public class AnimationManager : MonoBehaviour
{
	public delegate void AnimationHandle();
	/// <summary>
	/// Pairs a clip with its playback speed. Most steps copy speedAnimation onto the clip state
	/// each frame, but the fall, buffer, fly-turn and acceleration steps and Fly never set it.
	/// </summary>
	[System.Serializable]
	public class AnimationSet
	{		
		public AnimationClip animation;

		public float speedAnimation = 1.0f;
	}
	
	public AnimationSet run;
	public AnimationSet turnLeft;
	public AnimationSet turnRight;
	public AnimationSet jumpUp1;
	public AnimationSet jumpUp2;
	public AnimationSet roll;
	public AnimationSet fly;
	public AnimationSet dead1;
	public AnimationSet dead2;
	public AnimationSet preFly;
	public AnimationSet lastFly;
	public AnimationSet springJump;
	public AnimationSet opening;
	public AnimationSet win;
	public AnimationSet standUp;
	public AnimationSet jiNeng1;
	public AnimationSet jiNeng2;
	public AnimationSet fall1;
	public AnimationSet fall2;
	public AnimationSet lowSpeedBuffer;
	public AnimationSet highSpeedBuffer;
	public AnimationSet flyTurnLeft;
	public AnimationSet flyTurnRight;
	public AnimationSet preAcceleration;
	public AnimationSet Accelerationing;
	public AnimationSet lastAcceleration;
	
	/// <summary>
	/// Current step, called once per frame from Update. When it is null, no step runs, and since it
	/// is public it can be reassigned from outside to start a sequence.
	/// </summary>
	public AnimationHandle animationState;

	/// <summary>
	/// When true, steps keep running while GameData reports a pause.
	/// </summary>
	public bool isNotPlayingModel;


	private float speed_Run;

	[HideInInspector]
	public float animationRunSpeed;
	
	private PlayerController controller;
	
	// Use this for initialization

	public void Init()
	{
		animationRunSpeed = 1.0f;
		animationState = Run;
		// Searched on this object and its parents; the fall and LastFly steps read its
		// characterController to detect landing.
		controller = GetComponentInParent<PlayerController>();
	}

	void Update ()
	{
		if(!isNotPlayingModel && GameData.Instance.IsPause) return;

		// While IsDead no step runs, so nothing here replaces the clip playing at that moment.
		if(GameData.Instance.IsDead)  return;

		if(animationState != null) 
			animationState();
	}

	public void WaitToWin()
	{
		animationRunSpeed = 0.5f;
	}

	/// <summary>
	/// Resting step: it replays the run clip every frame and never advances by itself.
	/// </summary>
	public void Run()
	{
		animation.Play(run.animation.name);
		
		speed_Run = animationRunSpeed * run.speedAnimation;
		
		animation[run.animation.name].speed = speed_Run;
		
		// Keeps the Enlarge state through running; any other state is cleared to Null.
		if(GameData.Instance.CurPlayerState != PlayerState.Enlarge)
			GameData.Instance.CurPlayerState = PlayerState.Null;
	}

	public void Jump1()
	{
		//变大状态下，不切动画
		if(GameData.Instance.CurPlayerState == PlayerState.Enlarge)
		{
			// Switching to Run means the run clip plays from the next frame and the jump is
			// skipped entirely.
			animationState = Run;
			return;
		}
		
		animation.Play(jumpUp1.animation.name);
		animation[jumpUp1.animation.name].speed = jumpUp1.speedAnimation;

		GameData.Instance.CurPlayerState = PlayerState.Jump;

		//防止重复调用
		if(animation[jumpUp1.animation.name].normalizedTime > 0.95f)
		{
			if(PlayerController.Instance.transform.position.y < 2.0f)
			{
				animation[fall1.animation.name].speed = 1.0f;
			}
			else
			{
				animation[fall1.animation.name].speed = 0.5f;
			}
			animationState = XiaLuo1;
		}
	}

	public void XiaLuo1()
	{
		animation.Play(fall1.animation.name);
		if(animation[fall1.animation.name].normalizedTime > 0.95f)
		{
			animationState = LowBuffer;
		}

		// Landing is checked after the clip-end test, so on a frame where both hold, Run wins over
		// LowBuffer; landing also resets runSpeed.
		if(controller.characterController.isGrounded)
		{
			animationState = Run;
			GameData.Instance.runSpeed = GameData.Instance.origRunSpeed;
		}
	}

	public void XiaLuo2()
	{
		animation.Play(fall2.animation.name);
		if(animation[fall2.animation.name].normalizedTime > 0.95f)
		{
			animationState = LowBuffer;
		}
		if(controller.characterController.isGrounded)
		{
			animationState = Run;
			GameData.Instance.runSpeed = GameData.Instance.origRunSpeed;
		}
	}

	/// <summary>
	/// Cushion after a fall clip ends before landing. Unlike Run, it clears CurPlayerState to Null
	/// even from Enlarge.
	/// </summary>
	public void LowBuffer()
	{
		animation.Play(lowSpeedBuffer.animation.name);
		if(animation[lowSpeedBuffer.animation.name].normalizedTime > 0.95f)
		{
			animationState = Run;
			GameData.Instance.CurPlayerState = PlayerState.Null;
		}
	}

	/// <summary>
	/// Cushion after LastFly's clip ends in the air; besides returning to Run, it restores runSpeed
	/// to origRunSpeed.
	/// </summary>
	public void HighBuffer()
	{
		animation.Play(highSpeedBuffer.animation.name);
		if(animation[highSpeedBuffer.animation.name].normalizedTime > 0.95f)
		{
			animationState = Run;
			GameData.Instance.runSpeed = GameData.Instance.origRunSpeed;
			GameData.Instance.CurPlayerState = PlayerState.Null;
		}
	}

	/// <summary>
	/// Same flow as Jump1 with jumpUp2, and it likewise hands over to XiaLuo1 and fall1, not fall2.
	/// </summary>
	public void Jump2()
	{
		//变大状态下，不切动画
		if(GameData.Instance.CurPlayerState == PlayerState.Enlarge)
		{
			animationState = Run;
			return;
		}
		
		animation.Play(jumpUp2.animation.name);
		animation[jumpUp2.animation.name].speed = jumpUp2.speedAnimation;

		GameData.Instance.CurPlayerState = PlayerState.Jump;
		//防止重复调用
		if(animation[jumpUp2.animation.name].normalizedTime > 0.95f)
		{
			if(PlayerController.Instance.transform.position.y < 2.0f)
			{
				animation[fall1.animation.name].speed = 1.0f;
			}
			else
			{
				animation[fall1.animation.name].speed = 0.5f;
			}
			animationState = XiaLuo1;
		}
	}
	
	/// <summary>
	/// Loops on a cross-fade to the fly clip with no exit of its own; PreFly and the fly-turn steps
	/// lead here.
	/// </summary>
	public void Fly()
	{
		animation.CrossFade(fly.animation.name);
	}

	public void PreFly()
	{
		animation.Play(preFly.animation.name);
		animation[preFly.animation.name].speed = preFly.speedAnimation;
		// CurPlayerState reads PreFly while the clip plays and switches to Fly together with the
		// step once the clip nears its end.
		GameData.Instance.CurPlayerState = PlayerState.PreFly;
		
		if(animation[preFly.animation.name].normalizedTime > 0.95f)
		{
			animationState = Fly;
			GameData.Instance.CurPlayerState = PlayerState.Fly;
		}
	}

	public void LastFly()
	{
		animation.Play(lastFly.animation.name);
		animation[lastFly.animation.name].speed = lastFly.speedAnimation;
		GameData.Instance.CurPlayerState = PlayerState.LastFly;
		if(animation[lastFly.animation.name].normalizedTime > 0.95f)
		{
			animationState = HighBuffer;
		}

		// As with the falls, touching ground cuts LastFly short, going straight to Run and
		// resetting runSpeed.
		if(controller.characterController.isGrounded)
		{
			animationState = Run;
			GameData.Instance.runSpeed = GameData.Instance.origRunSpeed;
		}
	}

	/// <summary>
	/// Cross-fades into the spring jump and then moves to XiaLuo2, leaving CurPlayerState as it
	/// was.
	/// </summary>
	public void TakeOff()
	{
		animation.CrossFade(springJump.animation.name);
		animation[springJump.animation.name].speed = springJump.speedAnimation;
		
		if(animation[springJump.animation.name].normalizedTime > 0.95f)
		{
			// The next step, XiaLuo2, plays fall2 at 0.3 speed.
			animation[fall2.animation.name].speed = 0.3f;
			animationState = XiaLuo2;
		}
	}

	public void TurnLeft()
	{
		animation.Play(turnLeft.animation.name);

		animation[turnLeft.animation.name].speed = turnLeft.speedAnimation;
		if(animation[turnLeft.animation.name].normalizedTime > 0.95f)
		{
			animationState = Run;
		}
	}

	public void TurnRight()
	{
		animation.Play(turnRight.animation.name);
		animation[turnRight.animation.name].speed = turnRight.speedAnimation;
		if(animation[turnRight.animation.name].normalizedTime > 0.95f)
		{
			animationState = Run;
		}
	}

	/// <summary>
	/// Order matters: the completion check comes first, then a clip already playing is left alone,
	/// and only otherwise is the roll started and CurPlayerState set to Roll.
	/// </summary>
	public void Roll()
	{
		//变大状态下，不切动画
		if(GameData.Instance.CurPlayerState == PlayerState.Enlarge)
		{
			animationState = Run;
			return;
		}

		//Rell播放完毕，切换到奔跑
		if(animation[roll.animation.name].normalizedTime > 0.95f)
		{
			GameData.Instance.CurPlayerState = PlayerState.Null;
			animationState = Run;
			return;
		}

		//避免重复调用
		if(animation.IsPlaying(roll.animation.name))
			return;

		animation.Play(roll.animation.name);
		animation[roll.animation.name].speed = roll.speedAnimation;
		GameData.Instance.CurPlayerState = PlayerState.Roll;
	}

	/// <summary>
	/// The death clips have no follow-up step.
	/// </summary>
	public void Dead1()
	{
		animation.Play(dead1.animation.name);
		animation[dead1.animation.name].speed = dead1.speedAnimation;
	}

	public void Dead2()
	{
		animation.Play(dead2.animation.name);
		animation[dead2.animation.name].speed = dead2.speedAnimation;
	}

	public void Opening()
	{
		animation.Play(opening.animation.name);
		animation[opening.animation.name].speed = opening.speedAnimation;
		// Near the end of the opening clip the runner stands up; StandUp never moves on by itself.
		if(animation[opening.animation.name].normalizedTime > 0.95f)
		{
			animationState = StandUp;
		}
	}

	public void Win()
	{
		animation.Play(win.animation.name);
		animation[win.animation.name].speed = win.speedAnimation;
	}

	public void StandUp()
	{
		animation.Play(standUp.animation.name);
		animation[standUp.animation.name].speed = standUp.speedAnimation;
	}

	/// <summary>
	/// Plays its clip once and returns to Run; JiNeng2 does the same with its own set.
	/// </summary>
	private void JiNeng1()
	{
		animation.Play(jiNeng1.animation.name);
		animation[jiNeng1.animation.name].speed = jiNeng1.speedAnimation;
		if(animation[jiNeng1.animation.name].normalizedTime > 0.95f)
		{
			animationState = Run;
		}
	}

	public void JiNeng2()
	{
		animation.Play(jiNeng2.animation.name);
		animation[jiNeng2.animation.name].speed = jiNeng2.speedAnimation;
		if(animation[jiNeng2.animation.name].normalizedTime > 0.95f)
		{
			animationState = Run;
		}
	}

	/// <summary>
	/// Turn while flying: plays without setting speed and returns to Fly, not Run.
	/// </summary>
	public void FlyTurnLeft()
	{
		animation.Play(flyTurnLeft.animation.name);
		if(animation[flyTurnLeft.animation.name].normalizedTime > 0.95f)
		{
			animationState = Fly;
		}
	}

	public void FlyTurnRight()
	{
		animation.Play(flyTurnRight.animation.name);
		if(animation[flyTurnRight.animation.name].normalizedTime > 0.95f)
		{
			animationState = Fly;
		}
	}

	/// <summary>
	/// Start of the chain PreAcceleration, Acceleration, LastAcceleration, Run; none of the three
	/// sets speed or CurPlayerState.
	/// </summary>
	public void PreAcceleration()
	{
		animation.Play(preAcceleration.animation.name);
		if(animation[preAcceleration.animation.name].normalizedTime > 0.95f)
		{
			animationState = Acceleration;
		}
	}

	public void Acceleration()
	{
		animation.Play(Accelerationing.animation.name);
		if(animation[Accelerationing.animation.name].normalizedTime > 0.95f)
		{
			animationState = LastAcceleration;
		}
	}

	public void LastAcceleration()
	{
		animation.Play(lastAcceleration.animation.name);
		if(animation[lastAcceleration.animation.name].normalizedTime > 0.95f)
		{
			animationState = Run;
		}
	}
}
