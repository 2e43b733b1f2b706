/*
 * Runs the settings dialog. Init mirrors the saved music and sound states into the toggle markers
 * and fills the about text. Show and Hide tween the panel in and out, drive the shared black
 * background and update UIController's record of the box in front. The click handlers flip the
 * saved audio flags or hand over to the about or help box. The close, about and help colliders are
 * switched off during that hand-over and back on at the next Show, and BackOnClick reads the help
 * collider to tell which state it is in.
 */
using UnityEngine;
using Holoville.HOTween;

public class SettingBoxControl : UIBoxBase {
	[HideInInspector]
	public static SettingBoxControl Instance;
	public tk2dSprite MusicBtBlack;
	public tk2dSprite SoundBtBlack;
	public GameObject MusicEnable;
	public GameObject SoundEnable;
	public BoxCollider CloseBt;
	public BoxCollider AboutBt;
	public BoxCollider HelpBt;
	public TextMesh aboutUsText;
	private bool IsFirstChangeMusic;
	/// <summary>
	/// Tween duration. Show and Hide overwrite it, so the 0.4 default lasts only until the first of
	/// them runs.
	/// </summary>
	private float playTime = 0.4f;
	/// <summary>
	/// Off-screen offset: the low-quality Show slides in from it, and Hide slides out to its
	/// negation on the opposite side.
	/// </summary>
	private Vector3 hidePos = new Vector3(1000,0,0);
	Color TrueStateColor = new Color(1,1,1,0);
	Color FalseStateColor = new Color(1,1,1,0.2f);
	
	public override void Init()
	{
		// Instance is set here, so it stays null until the first Init.
		IsFirstChangeMusic = true;
		Instance = this;
		if(PlayerData.Instance.GetMusicState())
		{
			MusicEnable.SetActive(true);
		}
		else
		{
			MusicEnable.SetActive(false);
		}
		if(PlayerData.Instance.GetSoundState())
		{
			SoundEnable.SetActive(true);
		}
		else
		{
			SoundEnable.SetActive(false);
		}
		SetAboutUsText();
	}
	
	/// <summary>
	/// Joins about-us rows 1 to count, skipping empty ones, and adds a newline after every row
	/// whose index is below count; with three rows "a", "b" and an empty third, the text becomes
	/// "a\nb\n". A count of 0 leaves the text empty.
	/// </summary>
	void SetAboutUsText()
	{
		string s = string.Empty;
		int count = AboutUsData.Instance.GetDataRow();
		for(int i=1; i<=count; i++)
		{
			string text = AboutUsData.Instance.GetAboutUsItem(i);
			if(string.IsNullOrEmpty(text))
			{
				continue;
			}
			s = s + text;
			if(i < count)
			{
				s = s + '\n';
			}
		}
		aboutUsText.text = s;
	}
	
	public override void Show()
	{
		SetBtEnable();
		this.gameObject.SetActive(true);
		BlackBGControl.Instance.ShowBlackBG(9, playTime, 0.5f, EventLayer.UI);
		// High quality pops the panel from scale 0 to 1 in place over 0.5 s; otherwise it resets
		// the scale and slides in from hidePos over 0.3 s. Kill first stops any tween still
		// running on the transform, such as an unfinished Hide.
		if(QualitySetting.IsHighQuality)
		{
			playTime = 0.5f;
			transform.localPosition = Vector3.zero;
			transform.localScale = Vector3.zero;
			HOTween.Kill(transform);
			HOTween.To(transform, playTime, new TweenParms().Prop("localScale", Vector3.one).Ease(EaseType.EaseOutElastic));
		}
		else
		{
			playTime = 0.3f;
			transform.localPosition = hidePos;
			transform.localScale = Vector3.one;
			HOTween.Kill(transform);
			HOTween.To(transform, playTime, new TweenParms().Prop("localPosition", Vector3.zero).Ease(EaseType.EaseInOutBack));
		}
	}
	
	/// <summary>
	/// The object is deactivated only in HideCall, once the slide ends. UIController.Hide rolls its
	/// current box type back to the one this panel was opened over, and input returns to the UI
	/// layer.
	/// </summary>
	public override void Hide()
	{
		playTime = 0.3f;
		BlackBGControl.Instance.HideBlackBG(playTime);
		UIController.Instance.Hide(UIBoxType.SettingBox);
		EventLayerController.Instance.SetEventLayer(EventLayer.UI);
		HOTween.To(transform, playTime, new TweenParms().Prop("localPosition",-hidePos).Ease(EaseType.EaseInOutBack).OnComplete(HideCall));
	}
	
	public override void BackOnClick()
	{
		// Disabled buttons mean about or help was chosen and this panel is already sliding out, so
		// a back press then does nothing.
		if(!HelpBt.enabled)
			return;
		AudioManger.Instance.PlaySound(AudioManger.SoundName.ButtonClick);
		Hide();
	}
	
	void HideCall()
	{
		this.gameObject.SetActive(false);
	}
	
	void CloseBtOnClick()
	{
		AudioManger.Instance.PlaySound(AudioManger.SoundName.CloseBtClick);
		Hide();
	}
	
	void SoundBtOnClick()
	{
		// Turning sound off pauses sound with no click; turning it on saves the flag before
		// playing the click.
		bool state = PlayerData.Instance.GetSoundState();
		if(state)
		{
			SoundEnable.SetActive(false);
			AudioManger.Instance.PauseSound();
			PlayerData.Instance.SetSoundState(false);
		}
		else
		{
			SoundEnable.SetActive(true);
			PlayerData.Instance.SetSoundState(true);
			AudioManger.Instance.PlaySound(AudioManger.SoundName.ButtonClick);
		}
	}
	
	void MusicBtOnClick()
	{
		bool state = PlayerData.Instance.GetMusicState();
		// The click plays before the state changes. The first enable after Init starts the
		// background track, later enables only unpause it, and the flag clears after any click,
		// off as well as on.
		AudioManger.Instance.PlaySound(AudioManger.SoundName.ButtonClick);
		if(state)
		{
			MusicEnable.SetActive(false);
			AudioManger.Instance.PauseMusic();
			PlayerData.Instance.SetMusicState(false);
		}
		else
		{
			MusicEnable.SetActive(true);
			PlayerData.Instance.SetMusicState(true);
			if(IsFirstChangeMusic)
			{
				AudioManger.Instance.PlayMusic(AudioManger.MusicName.UIBackground);
			}
			else
			{
				AudioManger.Instance.UnPauseMusic();
			}
		}
		IsFirstChangeMusic = false;
	}
	
	void AboutUsOnClick()
	{
		// Hide must run before UIController.Show: it rolls curBoxType back to the box under this
		// panel, which then becomes the about box's preBoxType. Disabling the buttons first keeps
		// this panel from reacting while it slides out.
		SetBtDisable();
		AudioManger.Instance.PlaySound(AudioManger.SoundName.ButtonClick);
		Hide();
		UIController.Instance.Show(UIBoxType.AboutUsBox);
	}
	
	void HelpBtOnClick()
	{
		// Same hand-over as AboutUsOnClick, to the help box.
		SetBtDisable();
		AudioManger.Instance.PlaySound(AudioManger.SoundName.ButtonClick);
		Hide();
		UIController.Instance.Show(UIBoxType.HelpBox);
	}
	
	public void SetBtEnable()
	{
		CloseBt.enabled = true;
		AboutBt.enabled = true;
		HelpBt.enabled = true;
	}
	
	public void SetBtDisable()
	{
		CloseBt.enabled = false;
		AboutBt.enabled = false;
		HelpBt.enabled = false;
	}
	
	/// <summary>
	/// Bright sets white at alpha 0 (fully transparent), Dark sets white at alpha 0.2.
	/// </summary>
	void ChangeSpriteToBright(tk2dSprite sprite)
	{
		sprite.color = TrueStateColor;
	}
	
	void ChangeSpriteToDark(tk2dSprite sprite)
	{
		sprite.color = FalseStateColor;
	}
}
