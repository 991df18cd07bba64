using UnityEngine;
using Xunit;

public class StartTests
{
	[Theory]
	[InlineData("arabic", 1)]
	[InlineData("english", 0)]
	public void LanguageChoiceIsStoredAndOpensTheMenu(string button, int language)
	{
		using (Play p = new Play())
		{
			string log = p.Run("tap " + button);
			Assert.Contains("[scene] loaded 1", log);
			Assert.Equal(language, PlayerPrefs.GetInt("language", -1));
			Assert.DoesNotContain("[exception]", log);
		}
	}
}
