/*
 * Drives the menu scenes end to end through Play, which starts a Host on a fresh save folder, runs
 * typed commands such as tap, wait, key and swipe, and returns their log lines. Tests seed
 * progress through the before action, which runs ahead of Host.Start. They then assert on which
 * objects GameObject.Find still finds, on PlayerPrefs, on the lines from Host.Show, and on saved
 * progress read back through fresh UserProgress and storeSystem instances. Input, PlayerPrefs and
 * fields such as TapjoyPlugin.points are static, so the assembly runs tests one at a time and a
 * test that changes one restores it in a finally block.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests
{
	/// <summary>The back key held down for a few frames: one step back.</summary>
	static void HoldEscape(Play p)
	{
		// The key stays in held across three frames before it moves to up, so the test can check
		// that one long press still takes a single step back.
		Input.held.Add(KeyCode.Escape); Input.down.Add(KeyCode.Escape);
		p.Host.Frames(3);
		Input.held.Remove(KeyCode.Escape); Input.up.Add(KeyCode.Escape);
		p.Host.Frames(2);
	}

	[Fact]
	public void FirstRunFlowReachesLevelOneAndBackWalksBack()
	{
		// With no scene and no before action, play starts from the default scene as a brand-new
		// player would.
		using (Play p = new Play())
		{
			// The language choice, play and the storyboard taps end in scene 3, SB_00; each wait
			// gives a page time to run before the next tap.
			string log = p.Run("tap english", "tap play", "wait 3", "tap finishText", "wait 3", "tap skip", "wait 2");
			Assert.Contains("[scene] loaded 3 SB_00", log);
			// Each nextButton waits out its page first, and the last one brings back scene 1, the
			// menu.
			log = p.Run("wait 26", "tap nextButton", "wait 22", "tap nextButton", "wait 22", "tap nextButton", "wait 3");
			Assert.Contains("[scene] loaded 1 menu", log);
			// With no medals only region0 is open, and region1's label shows its requirement of
			// 20.
			Assert.True(Play.Active("regionScreen/region0/button"));
			Assert.False(Play.Active("regionScreen/region1/button"));
			Assert.Contains("text regionScreen/medalionRequired1/text: 20 REQUIRED", p.Host.Show());
			// Escape sent right after opening the level screen steps back to regionScreen, and the
			// back button then steps back to the main menu.
			p.Run("tap regionScreen/region0/button", "key Escape");
			Assert.True(Play.Active("regionScreen"));
			p.Run("tap regionScreen/backButton");
			Assert.True(Play.Active("mainMenuScreen"));
			// The same walk done with held keys: two holds give two steps, from levels to regions
			// to the main menu.
			p.Run("tap play", "tap regionScreen/region0/button");
			HoldEscape(p);
			Assert.True(Play.Active("regionScreen"));
			HoldEscape(p);
			Assert.True(Play.Active("mainMenuScreen"));
			// Thumbnail n opens level n+1, so Levelsthumbs-1 is the still-locked second level and
			// the loaded level stays 1.
			p.Run("tap play", "tap regionScreen/region0/button", "tap Levelsthumbs-1");
			Assert.Equal(1, Application.loadedLevel);
			// Appending keeps the whole run in log, so the exception check below covers everything
			// up to the game scene.
			log += p.Run("tap Levelsthumbs-0");
			Assert.Equal(2, Application.loadedLevel);
			// The first level stores its file name and zero-based level and region indices.
			Assert.Equal("rg01-l01.wix", PlayerPrefs.GetString("level"));
			Assert.Equal(0, PlayerPrefs.GetInt("lvl"));
			Assert.Equal(0, PlayerPrefs.GetInt("rgn"));
			// Only the part before the game scene loads is checked; if that line were absent,
			// IndexOf would give -1 and Substring would throw.
			Assert.DoesNotContain("[exception]", log.Substring(0, log.IndexOf("[scene] loaded 2")));
		}
	}

	[Fact]
	public void MainMenuShowsProgressAndOpensSettingsByButtonAndMenuKey()
	{
		// Funds(1234) writes a new player's progress file holding 1234, which the main menu
		// counter shows.
		using (Play p = new Play("menu", Play.Funds(1234)))
		{
			Assert.Contains("text mainMenuScreen/apta: 1234", p.Host.Show());
			p.Run("tap setttings");
			Assert.True(Play.Active("settingsScreen") && !Play.Active("mainMenuScreen"));
			// After the back button, the Menu key alone reopens settings.
			p.Run("tap settingsScreen/backButton", "key Menu");
			Assert.True(Play.Active("settingsScreen"));
			p.Run("tap settingsScreen/credits");
			Assert.True(Play.Active("credits"));
			p.Run("tap credits/backButton");
			Assert.True(Play.Active("settingsScreen"));
		}
	}

	[Fact]
	public void SettingsSlidersSetVolumesAndLanguageSwitchesScreens()
	{
		using (Play p = new Play("menu"))
		{
			// Swiping the music slider 80 pixels to the right stores 75, and the menu loop's
			// source plays at that percentage divided by 100: 75 gives 0.75.
			p.Run("tap setttings", "swipe 800 744 880 744");
			Assert.Equal(75, PlayerPrefs.GetInt("music"));
			Assert.Equal(0.75f, GameObject.Find("menuLoop").GetComponent<menuLoop>().mainmusic_Source.volume, 3);
			// A 150 pixel swipe to the left on the next slider row takes sfx down to 0.
			p.Run("swipe 800 776 650 776");
			Assert.Equal(0, PlayerPrefs.GetInt("sfx"));
			// The language button stores 1 and swaps in the Arabic settings screen, whose Escape
			// leads to an Arabic main menu showing the Arabic-Indic zero.
			p.Run("tap settingsScreen/language");
			Assert.Equal(1, PlayerPrefs.GetInt("language"));
			Assert.True(Play.Active("settingsScreenAr") && !Play.Active("settingsScreen"));
			p.Run("key Escape");
			Assert.Contains("text mainMenuScreen/aptaAr: \u0660", p.Host.Show());
		}
	}

	[Theory]
	[InlineData("yes", 0u)]
	[InlineData("no", 5000u)]
	public void ResetAsksAndOnlyYesStartsANewGame(string answer, uint funds)
	{
		using (Play p = new Play("menu", Play.Funds(5000)))
		{
			// Music is moved to 75 first, so after the answer the music value shows whether reset
			// restored its 50.
			p.Run("tap setttings", "swipe 800 744 880 744", "tap settingsScreen/reset");
			Assert.True(Play.Active("confirmationScreen"));
			p.Run("tap " + answer);
			Assert.False(Play.Active("confirmationScreen"));
			// A fresh UserProgress reads the saved file, so this checks what was written, not an
			// object in memory.
			Assert.Equal(funds, new UserProgress().getAptaFundsFromFile());
			Assert.Equal(answer == "yes" ? 50 : 75, PlayerPrefs.GetInt("music"));
		}
	}

	[Fact]
	public void UpgradeIsPaidSavedAndLockedCarsStayLocked()
	{
		using (Play p = new Play("menu", Play.Funds(25000)))
		{
			// Slot 2 is the machine gun of car 0: one tap buys level 1 and takes 25000 down to
			// 15000, a price of 10000.
			p.Run("tap upgrades", "tap upgradesScreen/slot2");
			UserProgress up = new UserProgress();
			up.loadCarUpgradesFromFile();
			Assert.Equal(15000u, up.getAptaFundsFromFile());
			Assert.Equal(1, up.getCarUpgrdeValue(0, UserProgress.weaponType.machineGun));
			Assert.Contains("text upgradesScreen/apta: 15000", p.Host.Show());
			// The next tap on the same slot asks first, and nothing is charged before an answer.
			p.Run("tap upgradesScreen/slot2");
			Assert.True(Play.Active("confirmationScreen"));
			Assert.Equal(15000u, new UserProgress().getAptaFundsFromFile());
			// Car 1 is locked: the lock shows, slot buttons are disabled, and no full upgrade or
			// price is offered.
			p.Run("tap no", "tap upgradesScreen/next");
			Assert.True(Play.Active("upgradesScreen/car1") && Play.Active("upgradesScreen/LockKey"));
			Assert.False(GameObject.Find("upgradesScreen/slot0").GetComponent<TouchButton>().enabled);
			Assert.False(Play.Active("upgradesScreen/fullUpgrade") || Play.Active("upgradesScreen/formatedPrice"));
			// Back on car 0, the full upgrade, restore and price appear again.
			p.Run("tap upgradesScreen/previous");
			Assert.True(Play.Active("upgradesScreen/fullUpgrade") && Play.Active("upgradesScreen/restoreUpgrade") && Play.Active("upgradesScreen/formatedPrice"));
		}
		// From a fully upgraded car to an open one that is not: its full upgrade is offered again.
		using (Play p = new Play("menu", () => {
			UserProgress up = new UserProgress();
			// All six weapon types of car 0 at 10, and three medals on levels 0 to 6 of region 0,
			// so car 1 is open and not upgraded.
			for (int w = 0; w < 6; w++) up.setCarUpgrade(0, (UserProgress.weaponType)w, 10);
			up.saveCarUpgradesToFile();
			for (int l = 0; l < 7; l++) new UserProgress().setMedalion(0, l, 3);
		}))
		{
			p.Run("tap upgrades");
			Assert.False(Play.Active("upgradesScreen/fullUpgrade"));
			p.Run("tap upgradesScreen/next");
			Assert.True(Play.Active("upgradesScreen/fullUpgrade"));
		}
	}

	[Fact]
	public void FlagIsBoughtOnlyWithEnoughFundsThenSetOrCleared()
	{
		using (Play p = new Play("menu", Play.Funds(400000)))
		{
			// Flag 1 costs 300000, taking 400000 down to 100000, which is too little for flag 2.
			p.Run("tap upgrades", "tap upgradesScreen/customize", "tap customize/flag1", "tap customize/buyFlagButton");
			Assert.Equal(100000u, new UserProgress().getAptaFundsFromFile());
			Assert.True(new storeSystem().isFlagBought(1));
			string log = p.Run("tap customize/flag2", "tap customize/buyFlagButton");
			Assert.Contains("no funds", log);
			Assert.False(new storeSystem().isFlagBought(2));
			p.Run("tap customize/flag1", "tap customize/setFlagButton");
			Assert.Equal(1, new storeSystem().getCurrentCarFlag());
			// Choosing none and setting stores -1, meaning no flag on the car.
			p.Run("tap customize/noneButton", "tap customize/setFlagButton");
			Assert.Equal(-1, new storeSystem().getCurrentCarFlag());
		}
	}

	[Fact]
	public void OfferWallPointsAreCreditedOnce()
	{
		// Points are set before the menu starts so that they are credited at start-up; the finally
		// resets them for later tests.
		TapjoyPlugin.points = 500;
		try
		{
			using (Play p = new Play("menu"))
			{
				// Credited once at start and zeroed at the source, so tapping aptaFunds afterwards
				// adds nothing.
				Assert.Equal(500u, new UserProgress().getAptaFundsFromFile());
				Assert.Equal(0, TapjoyPlugin.points);
				p.Run("tap aptaFunds");
				Assert.Equal(500u, new UserProgress().getAptaFundsFromFile());
			}
		}
		finally { TapjoyPlugin.points = 0; }
	}

	[Fact]
	public void MedalsOpenTheNextLevelAndRegions()
	{
		// Two medals on region 0 level 0 and three on levels 0 to 5 of region 1 open region1 but
		// not region2, and in region 0 open the second level but not the third.
		using (Play p = new Play("menu", () => { PlayerPrefs.SetInt("firstRun", 1); new UserProgress().setMedalion(0, 0, 2); for (int l = 0; l < 6; l++) new UserProgress().setMedalion(1, l, 3); }))
		{
			p.Run("tap play");
			Assert.True(Play.Active("regionScreen/region1/button") && !Play.Active("regionScreen/region2/button"));
			p.Run("tap regionScreen/region0/button", "tap Levelsthumbs-2");
			Assert.Equal(1, Application.loadedLevel);
			p.Run("tap Levelsthumbs-1");
			Assert.Equal(2, Application.loadedLevel);
			Assert.Equal("rg01-l02.wix", PlayerPrefs.GetString("level"));
		}
	}

	/// <summary>A packaged level of the last region, the boss's: its first level opens from its thumbnail once the progress
	/// holds the region's medals, and its three DNA trees earn the three medals at the end line.</summary>
	[Fact]
	public void TheBossRegionsFirstLevelOpensAndPlaysToItsResult()
	{
		using (Play p = new Play("menu", () => {
			// The flags skip the first-run screens and the game guide before the level.
			PlayerPrefs.SetInt("firstRun", 1); PlayerPrefs.SetInt("gameGuide01", 1); PlayerPrefs.SetInt("regionC4", 1); // its storyboard seen
			// Three medals on levels 0 to 15 of regions 0 to 2 are the progress that opens
			// region4.
			for (int l = 0; l < 16; l++) for (int r = 0; r < 3; r++) new UserProgress().setMedalion(r, l, 3);
		}))
		{
			// The tutorial is dismissed, then CarBody is moved step by step along x at height 6 to
			// 110, and the last wait lets the result screen come up.
			string log = p.Run("tap play", "tap regionScreen/region4/button", "tap Levelsthumbs-0", "tap TutorialHelp_Next", "wait 4",
				"move CarBody 55 6", "move CarBody 75 6", "move CarBody 85 6", "move CarBody 110 6", "wait 4");
			Assert.Equal("rg05-l01.wix", PlayerPrefs.GetString("level"));
			Assert.Contains("text GUICamera/StatScreen/dnaText: 15", p.Host.Show());
			log += p.Run("tap StatScreen/quitButton");
			Assert.True(Play.Active("levelScreen"));
			// Region index 4, level 0: the boss region's first level kept all three medals.
			Assert.Equal(3, new UserProgress().getMedalion(4, 0));
			Assert.DoesNotContain("[exception]", log);
		}
	}
}
