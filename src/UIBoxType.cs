using UnityEngine;

/// <summary>
/// The menu scene's boxes, the values UIController switches on.
/// </summary>
public enum UIBoxType
{
	MainInterface,
	ModelBox,
	SettingBox,
	QuitGameBox,
	ActivityCenterBox,
	KeyConversionBox,
	ShopBox,
	ConversionCenterBox,
	SystemAwardBox,
	DuplicateBox,
	AccessGiftBagBox,
	StrngthBox,
	GiftBox,
	SupperGiftBagBox,
	FirstBuyBox,
	LevelInfoBox,
	AboutUsBox,
	HelpBox,
	AoteJiazhuBox,
	NewTurnplateBox,
	LockWuJinBox,
	AotemanZaohuan,
	OneKeyFullLevelBox
}
