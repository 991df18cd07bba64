/*
 * Runs the region-select menu. _Start compares the player's total medalions with each region's
 * threshold to unlock or lock it, and shows how many medalions the next region still needs. Update
 * turns taps into navigation: it pushes the upgrades or levels screen onto ML.undoPool and hides
 * the screen below it, or it loads a storyboard scene the first time a region is entered.
 * PlayerPrefs keys per region index record whether its storyboard was seen ("regionC") and whether
 * its unlock animation ran ("regionA").
 */
using UnityEngine;

public class regionsLoop : menuManager {
    public TouchButton aptaFundsButton;
    public TouchButton upgradesButton;
    public GameObject [] regions;
    public GameObject [] medalionTexts;
    public GameObject [] medalionRequired;
	/// <summary>
	/// Medalion threshold per region, indexed like regions. A region counts as reached when the
	/// total meets or exceeds its entry. upgradeLoop reads this same array from the regions screen.
	/// </summary>
	public int [] regionsMedalions;
    UserProgress up;
    public string arabicRequired;

    const long bannerPlacementId = 0L;

    public void _Start()
    {
		refreshAptaText ();
		ML.displayAllCarsAvailableUpgrades(upgradesNumberBg, upgradesNumber, upgradesNumberAr);

        // Both up and GoKitLite must be ready before checkRegionRestriction, which reads totals
        // through up and tweens first-time unlocks through GoKitLite.instance.
        up = new UserProgress();
        GoKitLite.init();

        checkRegionRestriction();
        
        WSFlurryBinding.Instance.logEvent ("Regions_page");
        // Marks region 0's storyboard as seen, so tapping the first region goes straight to its
        // levels.
        PlayerPrefs.SetInt("regionC0", 1);

        // The height arithmetic is integer: on a 1280-pixel screen, 1280 * 50 / 800 = 80 before
        // CeilToInt.
        InMobiAndroid.createBanner(InMobiAdPosition.BottomCenter, ML._appId, bannerPlacementId, 320, Mathf.CeilToInt(Screen.height * 50 / 800), 30);
    }

    void Update()
    {
        if(Input.GetKeyDown(KeyCode.Escape))
        {
            ML.goBack();
            ML.buttonClick_Source.Play();
            return;
        }

        if(backButton.isReleased())
        {
            ML.goBack();
            ML.buttonClick_Source.Play();
        }

        if(aptaFundsButton.isReleased())
        {
            aptaFunds_Screen();
            ML.buttonClick_Source.Play();
        }

        if(upgradesButton.isReleased())
        {
            upgrades_Screen();
            ML.buttonClick_Source.Play();
        }

        // Child 0 of each region holds its tap target, which checkRegionRestriction hides on
        // regions not yet reached. The tapped index is saved under "rgn" before the screen
        // changes, and upgradeLoop later reads it as the car to show.
        for(int i=0;i<regions.Length;i++)
        {
            if (regions[i].transform.GetChild(0).GetComponent<TouchButton>().isReleased())
            {
                PlayerPrefs.SetInt("rgn", i);
                PlayerPrefs.Save();

                if (isStoryBoardRegionPlayed(i))
                    levels_Screen(i);
                else
                {
                    PlayerPrefs.SetInt("storyR" + i, 1);
                    Application.LoadLevel("SB_0" + i);
                }
            }
        }
    }

    /// <summary>
    /// A missing key is written as 1 and reported false. The first tap on a region therefore plays
    /// its storyboard, and later taps open its levels. A stored 0 or any other value also yields
    /// false.
    /// </summary>
    bool isStoryBoardRegionPlayed(int regionNumber)
    {
        if (PlayerPrefs.HasKey("regionC" + regionNumber))
        {
            if (PlayerPrefs.GetInt("regionC" + regionNumber) == 0)
                return false;
            if (PlayerPrefs.GetInt("regionC" + regionNumber) == 1)
                return true;
        }
        else
        {
            PlayerPrefs.SetInt("regionC" + regionNumber, 1);
            return false;
        }

        return false;
    }

    void upgrades_Screen()
    {
        if(isEnglish())
        {
            ML.upgradesScreen.SetActive(true);
            ML.upgradesScreen.GetComponent<upgradeLoop>().setMenuLoopLink(ML);
            ML.upgradesScreen.GetComponent<upgradeLoop>()._Start();
            // Pushing first makes the regions screen the second element, which is then hidden.
            // levels_Screen follows the same order.
            ML.undoPool.push(ML.upgradesScreen);
            ML.undoPool.getSecondTopElement().SetActive(false);
        }

        else
        {
            ML.upgradesScreenAr.SetActive(true);
            ML.upgradesScreenAr.GetComponent<upgradeLoop>().setMenuLoopLink(ML);
            ML.upgradesScreenAr.GetComponent<upgradeLoop>()._Start();
            ML.undoPool.push(ML.upgradesScreenAr);
            ML.undoPool.getSecondTopElement().SetActive(false);
        }
    }

    void levels_Screen(int level)
    {
        if(isEnglish())
        {
            ML.levelScreen.SetActive(true);
            ML.levelScreen.GetComponent<levelsLoop>().setMenuLoopLink(ML);
            ML.levelScreen.GetComponent<levelsLoop>().Start();
            ML.levelScreen.GetComponent<levelsLoop>().displayLevel(level);
            ML.undoPool.push(ML.levelScreen);
            ML.undoPool.getSecondTopElement().SetActive(false);
        }
        else
        {
            ML.levelScreenAr.SetActive(true);
            ML.levelScreenAr.GetComponent<levelsLoop>().setMenuLoopLink(ML);
            ML.levelScreenAr.GetComponent<levelsLoop>().Start();
            ML.levelScreenAr.GetComponent<levelsLoop>().displayLevel(level);
            ML.undoPool.push(ML.levelScreenAr);
            ML.undoPool.getSecondTopElement().SetActive(false);
        }
    }

    void aptaFunds_Screen()
    {
        ML.showOffers ();
        WSFlurryBinding.Instance.logEvent ("AptaFunds_page");
    }

    /// <summary>
    /// Reads through up, which only _Start assigns, so _Start must run first. Example: with
    /// thresholds {0, 20, 50} and 25 medalions, regions 0 and 1 return true and region 2 returns
    /// false.
    /// </summary>
    public bool isRegionAcheived(int regionNumber)
    {
        int totalStars = up.getTotalMedalion();

        if(totalStars >= regionsMedalions[regionNumber])
            return true;

        return false;
    }

    /// <summary>
    /// A missing key is written as 0 and reported false, so a newly reached region animates once;
    /// makeTheRegionAnimate then stores 1.
    /// </summary>
    bool hasRegionBeenAnimated(int regionNumber)
    {
        if (PlayerPrefs.HasKey("regionA" + regionNumber))
        {
            if (PlayerPrefs.GetInt("regionA" + regionNumber) == 0)
                return false;
            if (PlayerPrefs.GetInt("regionA" + regionNumber) == 1)
                return true;
        }
        else
        {
            PlayerPrefs.SetInt("regionA" + regionNumber, 0);
            return false;
        }

        return false;
    }
    /// <summary>
    /// Moves the region 2.5 units toward lower z with a bounce ease, tweens its colour to opaque
    /// white and plays "lock" on child 1, the object shown on locked regions.
    /// </summary>
    void makeTheRegionAnimate(int regionNumber)
    {
        PlayerPrefs.SetInt("regionA" + regionNumber, 1);
        GoKitLite.instance.positionTo(regions[regionNumber].transform, 2, new Vector3(regions[regionNumber].transform.position.x, regions[regionNumber].transform.position.y, regions[regionNumber].transform.position.z - 2.5f), 0, GoKitLiteEasing.Bounce.EaseOut);
        GoKitLite.instance.colorTo(regions[regionNumber].transform, 1.5f, new Color(1, 1, 1, 1), 2, null);
        regions[regionNumber].transform.GetChild(1).animation.Play("lock");
        medalionTexts[regionNumber].gameObject.SetActive(false);
    }

    void checkRegionRestriction()
    {
        int totalMedalions = up.getTotalMedalion();
        // Ends as the highest reached index because the loop runs upward. If no region is reached
        // it stays 0, so the hint goes to region 1.
        int lastRegionAchieved = 0;

        Debug.Log("the totla medalion are:"+totalMedalions);

        for (int i = 0; i < regions.Length; i++)
        {
            if (isRegionAcheived(i))
            {
                lastRegionAchieved = i;
                if (!hasRegionBeenAnimated(i))
                    makeTheRegionAnimate(i);
                else
                {
                    Material[] mats = regions[i].renderer.sharedMaterials;
                        foreach (Material tempM in mats)
                            tempM.SetColor("_Color", new Color(1, 1, 1, 1));
                    regions[i].transform.GetChild(1).gameObject.SetActive(false);
                }

                regions[i].transform.GetChild(0).gameObject.SetActive(true);
                
                medalionTexts[i].gameObject.SetActive(true);
                medalionTexts[i].transform.GetChild(0).GetComponent<TextMesh>().text = up.getRegionMedalions(i) + " / 48";

                if (!isEnglish())
                {
                    if (medalionTexts[i].transform.GetChild(0).GetComponent<SetArabic3dTextHindu>() != null)
                        medalionTexts[i].transform.GetChild(0).GetComponent<SetArabic3dTextHindu>()._Start();
                }
            }
            else
            {
            	Material[] mats = regions[i].renderer.sharedMaterials;
            		foreach(Material tempM in mats)
            			tempM.SetColor("_Color", new Color(30 / 255.0f, 30 / 255.0f, 30 / 255.0f, 1));

                regions[i].transform.GetChild(0).gameObject.SetActive(false);
                regions[i].transform.GetChild(1).gameObject.SetActive(true);
                medalionTexts[i].gameObject.SetActive(false);
            }
        }

        foreach (GameObject temp in medalionRequired)
            temp.SetActive(false);

        // The hint goes to the region after the last reached one. Example: thresholds {0, 20, 50}
        // with 25 medalions give lastRegionAchieved 1, so medalionRequired[2] reads "25 REQUIRED".
        // When the final region is reached, the bound check fails and every hint stays hidden.
        if (lastRegionAchieved + 1 < medalionRequired.Length)
        {
            if (isEnglish())
                medalionRequired[lastRegionAchieved + 1].transform.FindChild("text").GetComponent<TextMesh>().text = regionsMedalions[lastRegionAchieved + 1] - totalMedalions + " REQUIRED";
            else
            {
                // Arabic puts the label before the number. SetArabic3dTextHindu._Start runs after
                // the text is assigned, so it sees the new value.
                medalionRequired[lastRegionAchieved + 1].transform.FindChild("text").GetComponent<TextMesh>().text = arabicRequired +" " + (regionsMedalions[lastRegionAchieved + 1] - totalMedalions);
                medalionRequired[lastRegionAchieved + 1].transform.FindChild("text").GetComponent<SetArabic3dTextHindu>()._Start();
            }
            medalionRequired[lastRegionAchieved + 1].SetActive(true);
        }
    }
}
