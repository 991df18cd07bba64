/*
 * Starts from the default scene with firstRun set and taps a language button. It checks the stored
 * language, then that each menu screen's counters show zero in that language's digits; the Ar
 * suffix selects the Arabic screens.
 */
using UnityEngine;
using Xunit;

public class StartTests
{
	[Theory]
	[InlineData("arabic", 1, "Ar", "٠")]
	[InlineData("english", 0, "", "0")]
	public void LanguageChoiceIsStoredAndOpensTheMenuWithItsDigits(string button, int language, string ar, string zero)
	{
		using (Play p = new Play(null, () => PlayerPrefs.SetInt("firstRun", 1)))
		{
			string log = p.Run("tap " + button);
			Assert.Contains("[scene] loaded 1", log);
			Assert.Equal(language, PlayerPrefs.GetInt("language", -1));
			// Both Escapes lead from the level screen back to the main menu, where upgrades opens.
			string shown = p.Run("tap play", "show", "tap regionScreen" + ar + "/region0/button", "show", "key Escape", "key Escape", "tap upgrades", "show", "tap upgradesScreen" + ar + "/customize", "show");
			foreach (string screen in new[] { "regionScreen", "levelScreen", "upgradesScreen", "customize" })
				foreach (string counter in new[] { "apta", "medalions" })
					Assert.Contains("text " + screen + ar + "/" + counter + ": " + zero + "\n", shown + "\n");
			Assert.DoesNotContain("[exception]", log + shown);
		}
	}
}
