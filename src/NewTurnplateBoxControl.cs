/*
 * Runs a paid prize wheel: a click costs 1000 coins, picks a prize slot by weighted chance from
 * TurnplateData, spins the wheel with a tween, then shows and records the prize. The Rolling flag
 * links the parts: it blocks further clicks, drives the speed of the flashing ring of points, and
 * is cleared when the spin tween finishes. The buttons and the Android back key stay disabled from
 * the paid click until the prize is confirmed. Show slides the box in from above, and Hide slides
 * it out below before deactivating it.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;

public class NewTurnplateBoxControl : UIBoxBase
{ 
	public Transform TurnplateCircleTran;//Turnplate
	public Transform FlashPointTran;//FlashPoint
	public Transform AwardListTran;//AwardList
	public Transform TurnplateAwardTran;// show TurnplateAward
	public Transform AwardCount;
	
	public BoxCollider CloseBt;//close BoxCollider
	public BoxCollider StartTurnplateBt;//StartTurnplate BoxCollider

	public ParticleSystem ZhongJiang;
	public ParticleSystem ShengLi;
	
	private float playTime = 0.4f;
	
	/// <summary>
	/// Off-screen start point; Show places the box here and Hide tweens it to the opposite side,
	/// (0,-1000,0).
	/// </summary>
	private Vector3 hidePos = new Vector3(0,1000,0);
	
	private int AwardId = 0;
	/// <summary>
	/// Ten full turns are added to every spin so the wheel visibly rotates before landing on the
	/// prize slot.
	/// </summary>
	private float baseAngle = 360*10;
	private float rotetaTime = 7f;
	
	private int[] AwardIdRandom = new int[12];
	/// <summary>
	/// Running totals of AwardIdRandom, which CreateAwardId compares against a roll of 1 to 100.
	/// </summary>
	private int[] AwardIdRandomSum = new int[12];
	
	/// <summary>
	/// Seconds between flash toggles: 0.6 when idle, shorter during the first part of a spin.
	/// </summary>
	private float ShowFlashPointTime = 0.6f;
	private bool flashSpeedUp = false;
	
	/// <summary>
	/// Flipped after every flash tick to swap which points are white and which are orange.
	/// </summary>
	private bool flashDoubleNum = true;
	/// <summary>
	/// True from a paid click until the spin tween completes; it guards against a second spin.
	/// </summary>
	private bool Rolling = false;
	private int randomNum = 0;
	#region Unity function
	private void OnEnable()
	{
		ShowFlashPoint();
	}
	private void OnDisable()
	{
		StopCoroutine("ShowFlashPointIE");
	}
	#endregion
	#region Base implementation
	/// <summary>
	/// Init must run before any spin so that the cumulative weight table is filled.
	/// </summary>
	public override void Init ()
	{
		InitData();//init data
		InitTurnplateTable();//init window
		Rolling = false;
	}
	public override void Show ()
	{
		ActivityCenterControl.Instance.Hide();
		
		ResetPositon();
		this.gameObject.SetActive(true);
		BlackBGControl.Instance.ShowBlackBG(19,playTime,0.5f,EventLayer.UI);
		if(QualitySetting.IsHighQuality)
		{
			playTime = 0.5f;
			HOTween.To(this.transform,playTime,new TweenParms().Prop("localPosition", Vector3.zero).Ease(EaseType.EaseOutElastic).OnComplete(ShowCall));
		}
		else
		{
			playTime = 0.3f;
			HOTween.To(this.transform,playTime,new TweenParms().Prop("localPosition", Vector3.zero).Ease(EaseType.EaseInOutBack).OnComplete(ShowCall));
		}
	}
	private void ShowCall()
	{
	
	}

	public override void Hide ()
	{
		playTime = 0.3f;
		BlackBGControl.Instance.HideBlackBG(playTime);
		UIController.Instance.Hide(UIBoxType.NewTurnplateBox);
		EventLayerController.Instance.SetEventLayer(EventLayer.UI);
		HOTween.To(this.transform,playTime,new TweenParms().Prop("localPosition", -hidePos).Ease(EaseType.EaseInOutBack).OnComplete(HideCall));
	}

	public override void BackOnClick ()//Android
	{
		AudioManger.Instance.PlaySound(AudioManger.SoundName.ButtonClick);
		Hide();
		UIController.Instance.Show(UIBoxType.ActivityCenterBox);
	}
	#endregion 
	private void ResetPositon()
	{
		this.transform.localPosition = hidePos;
	}
	
	private void HideCall()
	{
		this.gameObject.SetActive(false);
	}
	private void InitData()
	{
		int itemCount = TurnplateData.Instance.GetItemCount();
		for(int i = 0; i < itemCount; i++)
		{
			AwardIdRandom[i] = TurnplateData.Instance.GetProbability(i);
		}
		// Builds the cumulative table: weights 10, 20, 30 give sums 10, 30, 60.
		AwardIdRandomSum[0] = AwardIdRandom[0];
		for(int i = 1; i < AwardIdRandom.Length; i++)
		{
			for(int j= 0; j <= i; j++)
			{
				AwardIdRandomSum[i] += AwardIdRandom[j];
			}
		}
	}
	
	private void InitTurnplateTable()
	{
		
	}
	private void CreateAwardId()
	{
		// Integer Random.Range excludes 10100, so the division yields 1 to 100.
		randomNum = Random.Range(100,10100) /100;
		if(randomNum > 100)
			randomNum = 100;
		// The first slot whose running total reaches the roll wins: with sums 10, 30, 60, a roll
		// of 25 gives slot 1; if no total reaches it, AwardId keeps its previous value.
		for(int i = 0; i < AwardIdRandom.Length ; i++)
		{
			if(randomNum <=  AwardIdRandomSum[i])
			{
				AwardId = i;
				break;
			}
		}
	}
	
	private void ShowFlashPoint()
	{
		StartCoroutine("ShowFlashPointIE");
	}
	
	IEnumerator ResetFlashTimeManageIE()
	{
		flashSpeedUp = true;
		yield return new WaitForSeconds(5.5f);
		flashSpeedUp = false;
	}
	IEnumerator ShowFlashPointIE()
	{
		// Sprite0 to Sprite13 alternate colours; from index 7 the parity shifts by one, so Sprite7
		// matches Sprite6 and the pattern restarts in the second half.
		for(int i = 0; i < 14;i++)
		{
			int colorIndex = i;
			if(i >= 7)
			{
				colorIndex++;
			}
			if(colorIndex % 2 == 0)
			{
				if(flashDoubleNum)
				{

					FlashPointTran.FindChild("Sprite"+i).GetComponent<tk2dSprite>().color = new Color(1,1,1,1f); 
				}
				else
				{

					FlashPointTran.FindChild("Sprite"+i).GetComponent<tk2dSprite>().color = new Color(182.0f/255,100.0f/255,0,1f);
				}
			}
			else
			{
				if(flashDoubleNum)
				{

					FlashPointTran.FindChild("Sprite"+i).GetComponent<tk2dSprite>().color = new Color(182.0f/255,100.0f/255,0,1f);
				}
				else
				{

					FlashPointTran.FindChild("Sprite"+i).GetComponent<tk2dSprite>().color = new Color(1,1,1,1f); 
				}
			}
		}
		// While spinning, the interval shrinks by 0.065 per tick toward about 0.09 s during the
		// 5.5 s speed-up window, then grows back by 0.035 per tick to 0.6 s.
		if(Rolling)
		{
			if(ShowFlashPointTime >0.09f && flashSpeedUp)
			{
				ShowFlashPointTime-=0.065f;
			}
			else if( ShowFlashPointTime <0.6f && !flashSpeedUp)
			{
				ShowFlashPointTime+=0.035f;
			}
		}
		else
		{
			ShowFlashPointTime = 0.6f;
		}
		yield return new  WaitForSeconds(ShowFlashPointTime);
		flashDoubleNum = !flashDoubleNum;
		// Each tick starts a fresh coroutine by name, which is why OnDisable can end the loop with
		// StopCoroutine by name.
		ShowFlashPoint();
	}
	
	public void TurnplateManage ()
	{
		CreateAwardId();
		// Example: slot 3 gives 3*36 + 3600 = 3708 degrees, which is ten turns plus 108.
		TurnplateAni(AwardId * 36f + baseAngle);
		// Speeds up the flash points for the first 5.5 s of the 7 s spin; ShowFlashPointIE reads
		// flashSpeedUp.
		StartCoroutine("ResetFlashTimeManageIE");
	}
	
	public void TurnplateAni(float angle)
	{
		HOTween.To(TurnplateCircleTran,rotetaTime,new TweenParms().Prop("eulerAngles",new Vector3(0f,0f,angle)).Ease(EaseType.EaseInOutQuad).OnComplete(TurnplateCall));
	}
	
	private void TurnplateCall()
	{
		Rolling = false;
		// Reduces the accumulated target, 3708 in the slot-3 example, to the same visual angle of
		// 108 degrees.
		TurnplateCircleTran.eulerAngles = new Vector3(0f,0f,(AwardId * 36f + baseAngle) % 360);
		DealWithAwardData(AwardId);
	}
	private void DealWithAwardData(int awardId)
	{
		ShowAward(awardId);
        TurnplateData.Instance.AddAward(awardId);
	}
	private void ShowAward(int awardId)
	{
		BlackBGControl.Instance.ShowBlackBG(27,0.4f,0.6f,EventLayer.Dialog);
		AudioManger.Instance.PlaySound(AudioManger.SoundName.GetAward);
		int count = TurnplateData.Instance.GetAwardCount(awardId);
		string spriteNmae = TurnplateData.Instance.GetSpriteName(awardId);
		AwardCount.GetComponent<tk2dTextMesh>().text = "X" + count;
		TurnplateAwardTran.GetComponent<tk2dSprite>().SetSprite(spriteNmae);
		// The prize icon starts above centre at 0.4 scale and tweens to the centre at full size
		// over 0.4 s.
		TurnplateAwardTran.localPosition = new Vector3(0,130,0);
		TurnplateAwardTran.localScale = new Vector3(0.4f,0.4f,0.4f);
		
		ShengLi.gameObject.SetActive(true);
		ZhongJiang.gameObject.SetActive(true);
		TurnplateAwardTran.gameObject.SetActive(true);
		HOTween.To(TurnplateAwardTran,0.4f,new TweenParms().Prop("localPosition",Vector3.zero).Ease(EaseType.EaseInBack));
		HOTween.To(TurnplateAwardTran,0.4f,new TweenParms().Prop("localScale",Vector3.one));
	}
	private void HideAward()
	{
		BlackBGControl.Instance.ShowBlackBG(19,0.4f,0.5f,EventLayer.UI);
		TurnplateAwardTran.gameObject.SetActive(false);
		ShengLi.gameObject.SetActive(false);
		ZhongJiang.gameObject.SetActive(false);

	}
	/// <summary>
	/// Called only from SureAwardBtOnClick, after the prize display is dismissed.
	/// </summary>
	private void SetButtonEnable()
	{
		CloseBt.enabled = true;
		StartTurnplateBt.enabled = true;
		PublicSceneObject.IsReceiveAndroidBackKeyEvent = true;
	}
	private void SetButtonDisable()
	{
		CloseBt.enabled = false;
		StartTurnplateBt.enabled = false;
		PublicSceneObject.IsReceiveAndroidBackKeyEvent = false;
	}
	
	
	private void CloseBtOnClick()
	{
		AudioManger.Instance.PlaySound(AudioManger.SoundName.CloseBtClick);
		Hide();
		ActivityCenterControl.Instance.isFisrtIn = false;
		UIController.Instance.Show(UIBoxType.ActivityCenterBox);
		
	}
	private void TurnplateBtOnClick()
	{		
		if(!Rolling)
		{
			// A spin costs 1000 coins; with fewer, the coin gift box opens and nothing is charged.
			int coinCount = PlayerData.Instance.GetItemNum(ItemType.Coin.ToString());
			if(coinCount < 1000)
			{
				AudioManger.Instance.PlaySound(AudioManger.SoundName.ClickError);
				GiftBox.Instance.Show(PlayerData.ItemType.Coin, false);
				return;
			}
			else
			{
				coinCount -= 1000;
				PlayerData.Instance.SetItemNum(ItemType.Coin.ToString(),coinCount);
			}
				
			// Rolling is set before the tween starts so that repeated clicks during the spin reach
			// the else branch.
			Rolling = true;
			AudioManger.Instance.PlaySound(AudioManger.SoundName.ButtonClick);
			SetButtonDisable();
			TurnplateManage();
		}
		else
		{
			AudioManger.Instance.PlaySound(AudioManger.SoundName.ClickError);
			Debug.Log("Rolling....");
		}
		
	}
	
	/// <summary>
	/// Closes the prize display and turns the buttons and Android back key back on, allowing the
	/// next spin.
	/// </summary>
	private void SureAwardBtOnClick()
	{
		HideAward();
		SetButtonEnable();
	}
}
