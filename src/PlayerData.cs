using UnityEngine;

/// <summary>
/// The saved player. Every call reads or writes PlayerPrefs directly, nothing is cached, and every
/// setter saves at once.
/// </summary>
public class PlayerData : SingletonBase<PlayerData>
{
	public enum ItemType
	{
		Coin,
		Jewel,
		ProtectShield
	}

	/// <summary>
	/// The first row of ModelData.
	/// </summary>
	private const int DefaultModelId = 101;

	#region Items

	/// <summary>
	/// Items are kept by name, e.g. "Coin", under the key "ItemNum_" + name.
	/// </summary>
	public int GetItemNum(string itemName)
	{
		return PlayerPrefs.GetInt("ItemNum_" + itemName, 0);
	}

	public int GetItemNum(ItemType type)
	{
		return GetItemNum(type.ToString());
	}

	public void SetItemNum(string itemName, int num)
	{
		PlayerPrefs.SetInt("ItemNum_" + itemName, num);
		SaveData();
	}

	public void AddItemNum(string itemName, int num)
	{
		SetItemNum(itemName, GetItemNum(itemName) + num);
	}

	public void ReduceItemNum(ItemType type, int num)
	{
		SetItemNum(type.ToString(), GetItemNum(type) - num);
	}

	#endregion

	#region Selection and mode

	public int GetSelectedModel()
	{
		return PlayerPrefs.GetInt("SelectedModel", DefaultModelId);
	}

	public int GetSelectedLevel()
	{
		return PlayerPrefs.GetInt("SelectedLevel", 1);
	}

	/// <summary>
	/// "WuJin" is the endless mode, the default.
	/// </summary>
	public string GetGameMode()
	{
		return PlayerPrefs.GetString("GameMode", "WuJin");
	}

	public bool IsWuJinGameMode()
	{
		return GetGameMode().CompareTo("WuJin") == 0;
	}

	/// <summary>
	/// Marks the model as owned.
	/// </summary>
	public void UpdateModelState(int id)
	{
		PlayerPrefs.SetInt("ModelState_" + id, 1);
		SaveData();
	}

	#endregion

	#region Player states

	/// <summary>
	/// True until the first run ends.
	/// </summary>
	public bool GetNewPlayerState()
	{
		return PlayerPrefs.GetInt("NewPlayerState", 1) == 1;
	}

	public void SetNewPlayerState(bool state)
	{
		PlayerPrefs.SetInt("NewPlayerState", state ? 1 : 0);
		SaveData();
	}

	public bool GetMusicState()
	{
		return PlayerPrefs.GetInt("MusicState", 1) == 1;
	}

	public void SetMusicState(bool state)
	{
		PlayerPrefs.SetInt("MusicState", state ? 1 : 0);
		SaveData();
	}

	public bool GetSoundState()
	{
		return PlayerPrefs.GetInt("SoundState", 1) == 1;
	}

	public void SetSoundState(bool state)
	{
		PlayerPrefs.SetInt("SoundState", state ? 1 : 0);
		SaveData();
	}

	#endregion

	#region Gift packs

	/// <summary>
	/// The in-level pack: bought (1) or not (0), kept with the level it was bought on.
	/// </summary>
	public void SetEveryLevelLiBaoSate(bool state)
	{
		PlayerPrefs.SetInt("EveryLevelLiBaoState", state ? 1 : 0);
		PlayerPrefs.SetInt("EveryLevelLiBaoLevel", GetSelectedLevel());
		SaveData();
	}

	/// <summary>
	/// The end-of-level score pack: bought (1) or not (0), kept with the level it was bought on.
	/// </summary>
	public void SetEveryLevelScoreLiBaoSate(bool state)
	{
		PlayerPrefs.SetInt("EveryLevelScoreLiBaoState", state ? 1 : 0);
		PlayerPrefs.SetInt("EveryLevelScoreLiBaoLevel", GetSelectedLevel());
		SaveData();
	}

	/// <summary>
	/// 0 while the score pack is not bought on this level.
	/// </summary>
	public int GetEveryLevelScoreLiBaoSate()
	{
		return PlayerPrefs.GetInt("EveryLevelScoreLiBaoState", 0);
	}

	/// <summary>
	/// The free in-level pack has been taken.
	/// </summary>
	public void SetGuanqiaLibaoState(bool state)
	{
		PlayerPrefs.SetInt("GuanqiaLibaoState", state ? 1 : 0);
		SaveData();
	}

	/// <summary>
	/// Sets the in-level pack back to not bought when the selected level is not the one it was
	/// bought on.
	/// </summary>
	public void CheckAndSetEveryLevelLiBaoSate()
	{
		if (PlayerPrefs.GetInt("EveryLevelLiBaoLevel", 0) != GetSelectedLevel())
		{
			PlayerPrefs.SetInt("EveryLevelLiBaoState", 0);
			SaveData();
		}
	}

	/// <summary>
	/// Sets the score pack back to not bought when the selected level is not the one it was
	/// bought on.
	/// </summary>
	public void CheckAndSetEveryLevelScoreLiBaoSate()
	{
		if (PlayerPrefs.GetInt("EveryLevelScoreLiBaoLevel", 0) != GetSelectedLevel())
		{
			PlayerPrefs.SetInt("EveryLevelScoreLiBaoState", 0);
			SaveData();
		}
	}

	#endregion

	public void SaveData()
	{
		PlayerPrefs.Save();
	}
}
