/*
 * Checks PlayerPrefSec, which keeps values in PlayerPrefs under keys from its EncryptDES, and
 * Data.LoadData, which fills the game's tables and progress from those prefs. Restart saves the
 * prefs file and boots again, so a value read after it came from disk.
 */
using UnityEngine;
using Xunit;

public class SaveDataTests : GameTest
{
	[Fact]
	public void EncryptedPrefsKeepEachKindAcrossARestart()
	{
		PlayerPrefSec.SetBoolean("sound", true);
		PlayerPrefSec.SetInt("money", 1234);
		PlayerPrefSec.SetFloat("version", 1.5f);
		PlayerPrefSec.SetString("name", "Meow");
		Restart();
		Assert.True(PlayerPrefSec.GetBoolean("sound"));
		Assert.Equal(1234, PlayerPrefSec.GetInt("money"));
		Assert.Equal(1.5f, PlayerPrefSec.GetFloat("version"));
		Assert.Equal("Meow", PlayerPrefSec.GetString("name"));
		Assert.True(PlayerPrefSec.HasKey("money"));
	}

	[Fact]
	public void StoredKeysAndValuesAreEncrypted()
	{
		PlayerPrefSec.SetInt("money", 1234);
		// The plain key is absent. The entry sits under the encrypted key, and its value is not
		// the plain number.
		Assert.False(PlayerPrefs.HasKey("money"));
		string key = PlayerPrefSec.EncryptDES("money");
		Assert.True(PlayerPrefs.HasKey(key));
		Assert.NotEqual("1234", PlayerPrefs.GetString(key));
		// Decryption gives 1234 once DESKey is the pref's own name, so each value is encrypted
		// under its key name.
		PlayerPrefSec.DESKey = "money";
		Assert.Equal("1234", PlayerPrefSec.DecryptDES(PlayerPrefs.GetString(key)));
	}

	[Fact]
	public void MissingKeysGiveTheDefaults()
	{
		Assert.False(PlayerPrefSec.GetBoolean("none"));
		Assert.True(PlayerPrefSec.GetBoolean("none", true));
		Assert.Equal(0, PlayerPrefSec.GetInt("none"));
		Assert.Equal(7, PlayerPrefSec.GetInt("none", 7));
		Assert.Equal(0f, PlayerPrefSec.GetFloat("none"));
		Assert.Equal(2.5f, PlayerPrefSec.GetFloat("none", 2.5f));
		Assert.Equal("", PlayerPrefSec.GetString("none"));
		Assert.Equal("x", PlayerPrefSec.GetString("none", "x"));
		PlayerPrefSec.SetString("level", "not a number");
		// A stored string that is not a number also gives the default.
		Assert.Equal(3, PlayerPrefSec.GetInt("level", 3));
	}

	[Fact]
	public void DeleteKeyAndDeleteAllForgetValues()
	{
		PlayerPrefSec.SetInt("a", 1);
		PlayerPrefSec.SetInt("b", 2);
		PlayerPrefSec.DeleteKey("a");
		Assert.False(PlayerPrefSec.HasKey("a"));
		Assert.True(PlayerPrefSec.HasKey("b"));
		PlayerPrefSec.DeleteAll();
		// DeleteAll then Save clears the file too, so the key stays gone after a restart.
		PlayerPrefSec.Save();
		Restart();
		Assert.False(PlayerPrefSec.HasKey("b"));
	}

	[Fact]
	public void LoadDataBuildsTheTablesAndFirstRunSettings()
	{
		Data.LoadData();
		Assert.Equal(3600, Data.damageUpgradePrice[3, 2]);
		Assert.Equal(0.7f, Data.ammoUpgradeCount[5, 0]);
		Assert.Equal(31f, Data.damagUpgradeCount[3, 2]);
		// A first run turns these flags on, starts at level 1 with no money, and saves firstRun as
		// false.
		Assert.True(Data.firstRun && Data.firstGame && Data.PingFen);
		Assert.True(Data.soundEnable && Data.musicEnable && Data.showInfo);
		Assert.Equal(1, Data.levelNum);
		Assert.Equal(0, Data.playerMoney);
		Assert.True(Data.gunHave[1] && Data.gunHave[5]);
		Assert.False(Data.gunHave[2]);
		Assert.Equal(90, Data.maxAmmo[2]);
		Assert.Equal(50, Data.maxAmmo[7]);
		Assert.False(PlayerPrefSec.GetBoolean("firstRun", true));
	}

	[Fact]
	public void LoadDataReadsTheSavedProgress()
	{
		PlayerPrefSec.SetInt("playerMoney", 500);
		PlayerPrefSec.SetInt("allMoney", 900);
		PlayerPrefSec.SetInt("levelNum", 7);
		PlayerPrefSec.SetBoolean("gunHave3", true);
		PlayerPrefSec.SetInt("ammoUpgradeLevel3", 2);
		PlayerPrefSec.SetInt("damagUpgradeLevel3", 4);
		PlayerPrefSec.SetInt("critUpgradeLevel3", 1);
		PlayerPrefSec.SetBoolean("havePerk3", true);
		PlayerPrefSec.SetBoolean("otherGift2", true);
		PlayerPrefSec.SetBoolean("firstGame", false);
		PlayerPrefSec.SetBoolean("musicEnable", false);
		PlayerPrefSec.SetBoolean("isCh", true);
		Restart();
		// LoadData runs after the restart, so every value here comes from the saved file.
		Data.LoadData();
		Assert.Equal(500, Data.playerMoney);
		Assert.Equal(900, Data.allMoney);
		Assert.Equal(7, Data.levelNum);
		Assert.True(Data.gunHave[3]);
		Assert.Equal(4, Data.damagUpgradeLevel[3]);
		// 108 is the base clip of 90 grown by a tenth for each of two ammo levels.
		Assert.Equal(108, Data.maxAmmo[3]);
		Assert.Equal(1, Data.critUpgradeLevel[3]);
		Assert.True(Data.havePerk[3] && Data.otherGift[2] && Data.isCh);
		// Saved firstGame false leaves PingFen off as well. Sound keeps its default of on.
		Assert.False(Data.firstGame || Data.PingFen || Data.musicEnable);
		Assert.True(Data.soundEnable);
	}
}
