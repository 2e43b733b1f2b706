/*
 * Keeps track of which UI box is in front and routes opening, closing and the Android back key
 * through that record. Show stores the box in front as the new box's preBoxType, shows it, sets
 * the input layers and then records the new type in curBoxType. Hide only rolls curBoxType back,
 * mostly to that stored value, and leaves hiding the object to the box itself. The back-key
 * handler, attached while this component is enabled, forwards the press to whichever box
 * curBoxType names.
 */
using UnityEngine;

public class UIController : MonoBehaviour {

	public static UIController Instance;
	
	public UIBoxBase mainInterface;	//主界面
	public UIBoxBase modelBox;		//模式选择主界面
	public UIBoxBase settingBox;	//设置主界面
	public UIBoxBase quitGameBox;	//退出游戏确认界面
	public UIBoxBase activityCenterBox;	//活动中心主界面
	public UIBoxBase keyConversionBox;	//兑换码界面
	public UIBoxBase shopBox;	//商店界面
	public UIBoxBase conversionCenterBox;	//兑换中心界面
	public UIBoxBase systemAwardBox;	//系统奖励界面
	public UIBoxBase duplicateBox;		//副本界面
	public UIBoxBase accessGiftBagBox;	//额外奖励界面（VIP领取礼包界面）
	public UIBoxBase strengthBox;		//体力界面
	public UIBoxBase giftBox;			//首次开启按钮触发的礼包界面
	public UIBoxBase supperGiftBagBox;	//超值礼包界面
	public UIBoxBase firstBuyBox;		//首次充值界面
	public UIBoxBase levelInfoBox;		//副本关卡详细信息界面
	public UIBoxBase aboutUsBox;		//关于界面
	public UIBoxBase helpBox;			//帮助界面
	public UIBoxBase aoteJiazhuBox;		//奥特手环界面
	public UIBoxBase newTurnplateBox;		//新手转盘界面
	public UIBoxBase signinBox;		//签到
	public UIBoxBase lockWuJinBox;		//长期锁定身体未解锁提示框（锁定武进）
	/// <summary>
	/// Type of the box in front and the key AndroidBackOnClick dispatches on; Init sets it to
	/// MainInterface.
	/// </summary>
	public UIBoxType curBoxType;
	public MoneyBox moneyBox;			//通用金币钻石界面
	
	public BackgroundEffect UIBG; //UI背景控制
	public Camera playerCamera; //3d摄像机
	public Camera UICamera; //UI摄像机
	public Camera dialogCamera; //dialog摄像机
	
	/// <summary>
	/// Static, so it survives scene reloads: the loading page is created only in the first Awake of
	/// the run.
	/// </summary>
	public static bool FirstIn = true;
	
	void Awake()
	{
		Instance = this;
		Loading();
		Init();
	}
	
	void Loading()
	{
		if(FirstIn)
		{
			FirstIn = false;
			// Loaded from Resources and placed at the world origin; no reference to it is kept
			// here.
			GameObject loadingPage = (GameObject)GameObject.Instantiate(Resources.Load("UIScene/LoadingPage"));
			loadingPage.transform.position = Vector3.zero;
			loadingPage.SetActive(true);
		}
	}
	
	void Init()
	{	
		mainInterface.Init();
		modelBox.Init();
		conversionCenterBox.Init();
		shopBox.Init();
		duplicateBox.Init();
		activityCenterBox.Init();
		strengthBox.Init();
		giftBox.Init();
		firstBuyBox.Init();
		supperGiftBagBox.Init();
		settingBox.Init();
		keyConversionBox.Init();
		aoteJiazhuBox.Init();
		newTurnplateBox.Init();
		signinBox.Init();
		// Set after every listed box has run its Init, so a reload starts from the main interface
		// whatever was in front before.
		curBoxType = UIBoxType.MainInterface;
	}
			
	/// <summary>
	/// Example: from MainInterface, Show(SettingBox) stores MainInterface in settingBox.preBoxType
	/// and sets curBoxType to SettingBox. Pressing help there calls Hide(SettingBox), which rolls
	/// curBoxType back to MainInterface, then Show(HelpBox), so helpBox.preBoxType is MainInterface
	/// rather than SettingBox. A type with no case here is still stored in curBoxType, so the back
	/// key then routes to it.
	/// </summary>
	public void Show(UIBoxType boxType)
	{
		switch(boxType)
		{
			case UIBoxType.MainInterface:
				mainInterface.preBoxType = curBoxType;
				mainInterface.Show();
				// The main screen hides the shared money bar; ModelBox and DuplicateBox show it
				// with their own BackOnClick as its back callback.
				moneyBox.Hide();
				EventLayerController.Instance.SetEventLayer(EventLayer.UI);
				break;
			case UIBoxType.ModelBox:
				modelBox.preBoxType = curBoxType;
				modelBox.Show();
				moneyBox.Show(modelBox.BackOnClick);
				EventLayerController.Instance.SetEventLayer(EventLayer.UI);
				break;
			case UIBoxType.SettingBox:
				settingBox.preBoxType = curBoxType;
				settingBox.Show();
				// Dialog boxes move both the general event layer and the dialog camera's layer to
				// Dialog; ShopBox and StrngthBox move only the general one, and DuplicateBox
				// changes neither.
				EventLayerController.Instance.SetEventLayer(EventLayer.Dialog);
				DialogCameraLayerControl.Instance.SetEventLayer(DialogCameraLayerControl.DialogEventLayer.Dialog);
				break;
			case UIBoxType.QuitGameBox:
				// For this channel the box is shown with no preBoxType update or layer change, and
				// the early return skips setting curBoxType, so the back key still goes to the box
				// that was in front.
				if(PlatformSetting.Instance.ChannelType == PlatformSetting.ChannelTypes.H4399)
				{
					quitGameBox.Show();
					return;
				}
				else
				{
					quitGameBox.preBoxType = curBoxType;
					quitGameBox.Show();
					EventLayerController.Instance.SetEventLayer(EventLayer.Dialog);
					DialogCameraLayerControl.Instance.SetEventLayer(DialogCameraLayerControl.DialogEventLayer.Dialog);
				}
				break;
			case UIBoxType.ActivityCenterBox:
				// preBoxType is fixed to MainInterface whatever is in front; SupperGiftBagBox and
				// FirstBuyBox do the same, and StrngthBox is fixed to DuplicateBox.
				activityCenterBox.preBoxType = UIBoxType.MainInterface;
				activityCenterBox.Show();
				EventLayerController.Instance.SetEventLayer(EventLayer.Dialog);
				DialogCameraLayerControl.Instance.SetEventLayer(DialogCameraLayerControl.DialogEventLayer.Dialog);
				break;
			case UIBoxType.NewTurnplateBox:
				newTurnplateBox.preBoxType = curBoxType;
				newTurnplateBox.Show();
				EventLayerController.Instance.SetEventLayer(EventLayer.Dialog);
				DialogCameraLayerControl.Instance.SetEventLayer(DialogCameraLayerControl.DialogEventLayer.Dialog);
				break;
			case UIBoxType.KeyConversionBox:
				keyConversionBox.preBoxType = curBoxType;
				keyConversionBox.Show();
				EventLayerController.Instance.SetEventLayer(EventLayer.Dialog);
				DialogCameraLayerControl.Instance.SetEventLayer(DialogCameraLayerControl.DialogEventLayer.Dialog);
				break;
			case UIBoxType.ConversionCenterBox:
				conversionCenterBox.preBoxType = curBoxType;
				conversionCenterBox.Show();
				EventLayerController.Instance.SetEventLayer(EventLayer.Dialog);
				DialogCameraLayerControl.Instance.SetEventLayer(DialogCameraLayerControl.DialogEventLayer.Dialog);
				break;
			case UIBoxType.SystemAwardBox:
				systemAwardBox.preBoxType = curBoxType;
				systemAwardBox.Show();
				EventLayerController.Instance.SetEventLayer(EventLayer.Dialog);
				DialogCameraLayerControl.Instance.SetEventLayer(DialogCameraLayerControl.DialogEventLayer.Dialog);
				break;					
			case UIBoxType.ShopBox:
				shopBox.preBoxType = curBoxType;
				shopBox.Show();
				EventLayerController.Instance.SetEventLayer(EventLayer.Dialog);
				break;
			case UIBoxType.DuplicateBox:
				duplicateBox.preBoxType = curBoxType;
				duplicateBox.Show();
				moneyBox.Show(duplicateBox.BackOnClick);
				break;
			case UIBoxType.AccessGiftBagBox:
				accessGiftBagBox.preBoxType = curBoxType;
				accessGiftBagBox.Show();
				EventLayerController.Instance.SetEventLayer(EventLayer.Dialog);
				DialogCameraLayerControl.Instance.SetEventLayer(DialogCameraLayerControl.DialogEventLayer.Dialog);
				break;
			case UIBoxType.StrngthBox:
				strengthBox.preBoxType = UIBoxType.DuplicateBox;
				strengthBox.Show();
				EventLayerController.Instance.SetEventLayer(EventLayer.Dialog);
				break;
			case UIBoxType.GiftBox:
				giftBox.preBoxType = curBoxType;
				// GiftBox is the only case that moves both controllers to SecondDialog instead of
				// Dialog.
				EventLayerController.Instance.SetEventLayer(EventLayer.SecondDialog);
				DialogCameraLayerControl.Instance.SetEventLayer(DialogCameraLayerControl.DialogEventLayer.SecondDialog);
				break;
			case UIBoxType.SupperGiftBagBox:
				supperGiftBagBox.preBoxType = UIBoxType.MainInterface;
				supperGiftBagBox.Show();
				EventLayerController.Instance.SetEventLayer(EventLayer.Dialog);
				DialogCameraLayerControl.Instance.SetEventLayer(DialogCameraLayerControl.DialogEventLayer.Dialog);
				break;
			case UIBoxType.FirstBuyBox:
				firstBuyBox.preBoxType = UIBoxType.MainInterface;
				firstBuyBox.Show();
				EventLayerController.Instance.SetEventLayer(EventLayer.Dialog);
				DialogCameraLayerControl.Instance.SetEventLayer(DialogCameraLayerControl.DialogEventLayer.Dialog);
				break;
			case UIBoxType.LevelInfoBox:
				levelInfoBox.preBoxType = curBoxType;
				levelInfoBox.Show();
				EventLayerController.Instance.SetEventLayer(EventLayer.Dialog);
				DialogCameraLayerControl.Instance.SetEventLayer(DialogCameraLayerControl.DialogEventLayer.Dialog);
				break;
			case UIBoxType.AboutUsBox:
				aboutUsBox.preBoxType = curBoxType;
				aboutUsBox.Show();
				EventLayerController.Instance.SetEventLayer(EventLayer.Dialog);
				DialogCameraLayerControl.Instance.SetEventLayer(DialogCameraLayerControl.DialogEventLayer.Dialog);
				break;
			case UIBoxType.HelpBox:
				helpBox.preBoxType = curBoxType;
				helpBox.Show();
				EventLayerController.Instance.SetEventLayer(EventLayer.Dialog);
				DialogCameraLayerControl.Instance.SetEventLayer(DialogCameraLayerControl.DialogEventLayer.Dialog);
				break;
			case UIBoxType.AoteJiazhuBox:
				aoteJiazhuBox.preBoxType = curBoxType;
				aoteJiazhuBox.Show();
				EventLayerController.Instance.SetEventLayer(EventLayer.Dialog);
				DialogCameraLayerControl.Instance.SetEventLayer(DialogCameraLayerControl.DialogEventLayer.Dialog);
				break;
			case UIBoxType.LockWuJinBox:
				lockWuJinBox.preBoxType = curBoxType;
				lockWuJinBox.Show();
				EventLayerController.Instance.SetEventLayer(EventLayer.Dialog);
				DialogCameraLayerControl.Instance.SetEventLayer(DialogCameraLayerControl.DialogEventLayer.Dialog);
				break;
		}
			// Runs for every type, including ones with no case, except after the early return
			// above.
			curBoxType = boxType;
	}
	
	/// <summary>
	/// Only rolls back curBoxType; each box hides its own object, as SettingBoxControl.Hide does
	/// before tweening out. A box that closes without calling this leaves the back key going to the
	/// closed box.
	/// </summary>
	public void Hide(UIBoxType boxType)
	{
		switch(boxType)
		{
			// Leaving the main or model screen leaves curBoxType unchanged until the next Show
			// sets it.
			case UIBoxType.MainInterface:
				break;
			case UIBoxType.ModelBox:
				break;
			case UIBoxType.SettingBox:
				curBoxType = settingBox.preBoxType;
				break;
			case UIBoxType.QuitGameBox:
				curBoxType = quitGameBox.preBoxType;
				break;
			case UIBoxType.ActivityCenterBox:
				curBoxType = activityCenterBox.preBoxType;
				break;
			case UIBoxType.NewTurnplateBox:
				curBoxType = newTurnplateBox.preBoxType;
				break;
			case UIBoxType.KeyConversionBox:
				curBoxType = keyConversionBox.preBoxType;
				break;
			case UIBoxType.ShopBox:
				curBoxType = shopBox.preBoxType;
				break;
			case UIBoxType.ConversionCenterBox:
				curBoxType = conversionCenterBox.preBoxType;
				break;
			case UIBoxType.SystemAwardBox:
				curBoxType = systemAwardBox.preBoxType;
				break;
			// These three roll back to fixed types instead of preBoxType: DuplicateBox to
			// ModelBox, and AccessGiftBagBox and LevelInfoBox to DuplicateBox.
			case UIBoxType.DuplicateBox:
				curBoxType = UIBoxType.ModelBox;
				break;
			case UIBoxType.AccessGiftBagBox:
				curBoxType = UIBoxType.DuplicateBox;
				break;
			case UIBoxType.StrngthBox:
				curBoxType = strengthBox.preBoxType;
				break;
			case UIBoxType.GiftBox:
				curBoxType = giftBox.preBoxType;
				break;
			case UIBoxType.SupperGiftBagBox:
				curBoxType = supperGiftBagBox.preBoxType;
				break;
			case UIBoxType.FirstBuyBox:
				curBoxType = firstBuyBox.preBoxType;
				break;
			case UIBoxType.LevelInfoBox:
				curBoxType = UIBoxType.DuplicateBox;
				break;
			case UIBoxType.AboutUsBox:
				curBoxType = aboutUsBox.preBoxType;
				break;
			case UIBoxType.HelpBox:
				curBoxType = helpBox.preBoxType;
				break;
			case UIBoxType.AoteJiazhuBox:
				curBoxType = aoteJiazhuBox.preBoxType;
				break;
			case UIBoxType.LockWuJinBox:
				curBoxType = lockWuJinBox.preBoxType;
				break;
		}
	}

	/// <summary>
	/// Forwards the back key to the box named by curBoxType. AotemanZaohuan and OneKeyFullLevelBox
	/// have no field here and are reached through their own static Instance; any type without a
	/// case ignores the key.
	/// </summary>
	void AndroidBackOnClick()
	{
		switch(curBoxType)
		{
			case UIBoxType.MainInterface:
				mainInterface.BackOnClick();
				break;
			case UIBoxType.ModelBox:
				modelBox.BackOnClick();
				break;
			case UIBoxType.SettingBox:
				settingBox.BackOnClick();
				break;
			case UIBoxType.QuitGameBox:
				quitGameBox.BackOnClick();
				break;
			case UIBoxType.ActivityCenterBox:
				activityCenterBox.BackOnClick();
				break;
			case UIBoxType.NewTurnplateBox:
				newTurnplateBox.BackOnClick();
				break;
			case UIBoxType.KeyConversionBox:
				keyConversionBox.BackOnClick();
				break;
			case UIBoxType.ShopBox:
				shopBox.BackOnClick();
				break;
			case UIBoxType.ConversionCenterBox:
				conversionCenterBox.BackOnClick();
				break;
			case UIBoxType.SystemAwardBox:
				systemAwardBox.BackOnClick();
				break;
			case UIBoxType.DuplicateBox:
				duplicateBox.BackOnClick();
				break;
			case UIBoxType.AccessGiftBagBox:
				accessGiftBagBox.BackOnClick();
				break;
			case UIBoxType.StrngthBox:
				strengthBox.BackOnClick();
				break;
			case UIBoxType.GiftBox:
				giftBox.BackOnClick();
				break;
			case UIBoxType.SupperGiftBagBox:
				supperGiftBagBox.BackOnClick();
				break;
			case UIBoxType.FirstBuyBox:
				firstBuyBox.BackOnClick();
				break;
			case UIBoxType.LevelInfoBox:
				levelInfoBox.BackOnClick();
				break;
			case UIBoxType.AboutUsBox:
				aboutUsBox.BackOnClick();
				break;
			case UIBoxType.HelpBox:
				helpBox.BackOnClick();
				break;
			case UIBoxType.AoteJiazhuBox:
				aoteJiazhuBox.BackOnClick();
				break;
			case UIBoxType.AotemanZaohuan:
				AotemanZaohuan.Instance.Hide();
				break;
			case UIBoxType.LockWuJinBox:
				lockWuJinBox.BackOnClick();
				break;
			case UIBoxType.OneKeyFullLevelBox:
				OneKeyFullLevelBox.Instance.HideSecondSure();
				break;
		}
	}
	
	void OnEnable()
	{
		// Subscribing on enable and removing on disable keeps the static event from calling this
		// component while it is disabled or after it is destroyed.
		PublicSceneObject.AndroidBackKeyEvent += AndroidBackOnClick;
	}
	
	void OnDisable()
	{
		PublicSceneObject.AndroidBackKeyEvent -= AndroidBackOnClick;
	}
	
	/// <summary>
	/// Turns off the 3D and UI cameras and replaces the dialog camera's culling mask with a fixed
	/// layer bitmask, so only the dialog camera draws, limited to those layers. Nothing here turns
	/// the other cameras back on.
	/// </summary>
	public void HideOtherCamera()
	{
		playerCamera.enabled = false;
		UICamera.enabled = false;
		dialogCamera.cullingMask = 16384;
	}
}
