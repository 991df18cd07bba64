using UnityEngine;

/// <summary>
/// The level's result screen. GameLoop polls its three buttons; setResult shows the run and, in a
/// played level (not an editor test), records it in the player's progress.
/// </summary>
public class resultPage : MonoBehaviour {
	public TouchButton resetButton;
	public TouchButton upgradeButton;
	public TouchButton quitButton;

	public GameObject medal1;
	public GameObject medal2;
	public GameObject medal3;
	public TextMesh dnaText;
	public TextMesh pointsText;
	public TextMesh fundsText;
	public TextMesh healthText;
	public TextMesh medals3Text;
	public TextMesh medals2Text;
	public TextMesh medals1Text;
	public TextMesh timeText;

	/// <summary>
	/// Points are trees + stunts + the level's finishing points; funds is the AptaFunds won (GameLoop
	/// passes three per DNA above the medal reached plus the collected coins). With recordResult
	/// the level ("rgn", "lvl") keeps the medals when better and, in a timed level (seconds above
	/// 0), the time when lower, and the funds won (when above 0) are added.
	/// </summary>
	public void setResult(int medals, int dna, int treePoints, int stuntPoints, int levelPoints, int funds, int health,
		string time3Star, string time2Star, string time1Star, bool recordResult, string time, float seconds) {
		medal1.SetActive(medals >= 1);
		medal2.SetActive(medals >= 2);
		medal3.SetActive(medals >= 3);
		show(dnaText, dna.ToString());
		show(pointsText, (treePoints + stuntPoints + levelPoints).ToString());
		show(fundsText, funds.ToString());
		show(healthText, health + "%");
		show(medals3Text, time3Star);
		show(medals2Text, time2Star);
		show(medals1Text, time1Star);
		show(timeText, time);

		if(recordResult) {
			int rgn = PlayerPrefs.GetInt("rgn");
			int lvl = PlayerPrefs.GetInt("lvl");
			UserProgress progress = new UserProgress();
			progress.setMedalion(rgn, lvl, medals);
			if(seconds > 0)
				progress.setBestTime(rgn, lvl, seconds);
			if(funds > 0)
				progress.incrementAptaFundsToFile((uint)funds);
		}
	}

	void show(TextMesh text, string value) {
		text.text = value;
		if(Globals.instance.arabic && text.GetComponent<SetArabic3dTextHindu>() != null)
			text.GetComponent<SetArabic3dTextHindu>()._Start();
	}
}
