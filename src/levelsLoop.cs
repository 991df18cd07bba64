/*
 * Builds a paged grid of level thumbnails for one region and lets the player swipe between pages.
 * `displayLevel` destroys the old thumbnails and lays out one new thumbnail per level, page by
 * page in rows and columns. It locks each level whose predecessor has no medals and rebuilds one
 * pair of indicator dots per page. `Update` turns a one-finger swipe into a page change and eases
 * the container toward the current page each frame. It sets `isDragging` on thumbnails during a
 * drag and clears it once the container settles. It also routes the back, funds and upgrades
 * buttons through `ML`.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Level names per region, indexed by level. `displayLevel` reads `re[regionNum].lvlname[i]` for
/// non-English thumbnails, so each array needs an entry for every level in its region.
/// </summary>
[Serializable]
public class levelsRegion {
	public string[] lvlname;
	
}

public class levelsLoop : menuManager
{
	public TouchButton aptaFundsButton;
	public TouchButton upgradesButton;
	public GameObject lvlbutton;
	public GameObject lvlbuttonAr;
	private GameObject lvlButtons;
	/// <summary>
	/// Thumbnails in creation order. The lock check reads the last entry as the previous level.
	/// </summary>
	public List<GameObject> lvls = new List<GameObject> ();
	private List<Region> regions = new List<Region> ();
	private List<subRegion> sr = new List<subRegion> ();
	
	public int numberOfRows = 2;
	public int numberOfColumns = 4;
	public int widthXPadding = 400;
	public int heightYPadding = 400;
	
	public int initialXPosition = -661;
	public int initialYPosition = 236;

	
	private UserProgress up;
	private int temporaryRegionNumber;
	/// <summary>
	/// -1 means no region has been shown yet. A different region number resets the page to 0 and
	/// snaps the container back.
	/// </summary>
	private int previousRegionNumber =-1;
	private int page;
	private int pageCount;
	public Transform levelContainer;
	public GameObject pageIndicatorContainer;
	public GameObject curPageIcon;
	public GameObject pageIcon;
	private List<GameObject> pageIconOff = new List<GameObject>();
	private List<GameObject> pageIconOn = new List<GameObject>();
	/// <summary>
	/// Horizontal distance between page origins: `widthXPadding*(numberOfColumns+1)`, so with the
	/// defaults 400*5 = 2000, which leaves one empty column gap between pages.
	/// </summary>
	private int onePageTotalWidth;
	/// <summary>
	/// Target that `Update` lerps `levelContainer` toward every frame.
	/// </summary>
	private Vector3 toPosition = Vector3.zero;
	private Touch firstTouch;
	private Touch endTouch;
	private Touch touch;
	public levelsRegion[] re;

	GoTween slideTween;
	
	
	public void Start()
	{
		refreshAptaText();
		ML.refreshAvailableUpgrades(upgradesNumberBg,upgradesNumber,upgradesNumberAr,temporaryRegionNumber);
	}
	
	
	public void displayLevel(int regionNum)
	{
		// Banner height is scaled from 50 px at an 800 px screen height with integer math. For
		// example, 1080*50/800 = 67, because the fraction is truncated before `CeilToInt`.
		InMobiAndroid.createBanner(InMobiAdPosition.InMobiAdPositionBottomCenter,ML._appId,0L /* banner slot id placeholder */,320,Mathf.CeilToInt(Screen.height*50/800),30);
		
		onePageTotalWidth = widthXPadding * (numberOfColumns + 1);
		WSFlurryBinding.Instance.logEvent("region " + regionNum + "_page",false);
		displayUpgradesMessage(regionNum);
		

		if(regionNum !=previousRegionNumber)
		{
			page = 0;
			toPosition = new Vector3(0,0,levelContainer.position.z);
			levelContainer.position = toPosition;
		}

		temporaryRegionNumber = regionNum;
		
		ML.refreshAvailableUpgrades(upgradesNumberBg,upgradesNumber,upgradesNumberAr,temporaryRegionNumber);
		
		
		GameObject[] lvlImages = GameObject.FindGameObjectsWithTag ("levelsThumbs");
		// `Destroy` removes the objects at the end of the frame. `lvls` is cleared inside the
		// loop, so it is only emptied when at least one tagged thumbnail exists.
		foreach (GameObject images in lvlImages) {
			UnityEngine.Object.Destroy (images);
			lvls.Clear();
		}
		
		GameLevels gl = new GameLevels ();
		regions = gl.LoadLevelsList ();
		
		
		Debug.Log ("regions number: " + regions.Count);
		
		int initialX = initialXPosition;
		int initialY = initialYPosition;
		
		sr = regions [regionNum].getSubRegionArrayList ();
		int i = 0;
		
		up = new UserProgress ();
		int totalMedal = up.getTotalMedalion ();
		Debug.Log ("the user has: " + totalMedal + " medalions");
		
		int numberOfLevels = regions [regionNum].getSubMenuNumber ();
		// Pages needed for the levels. For example, 10 levels with 4*2 slots gives ceil(1.25) = 2
		// pages, and 0 levels gives 0 pages.
		pageCount = Mathf.CeilToInt((float)numberOfLevels/(float)(numberOfColumns*numberOfRows));
		Debug.Log("we have " + numberOfLevels + " levels. we need " + pageCount + " columns");
		
		
	
		if(!isEnglish())
		{
			lvlButtons = lvlbuttonAr;
		}
		else
		{
			lvlButtons = lvlbutton;
		}
		
		
		
		for(int c=0;c<pageCount;c++)
		{
			// Each page's grid starts one page width further right. With the defaults, page 1
			// starts at -661+2000 = 1339.
			initialX = initialXPosition + onePageTotalWidth * c;
			initialY = initialYPosition;
			for(int row=0;row<numberOfRows;row++)
			{
				for(int col=0;col<numberOfColumns;col++)
				{
					// Once every level has a thumbnail, `break` leaves only the column loop. `i`
					// is not incremented, so every remaining row also breaks at once.
					if(i < regions [regionNum].getSubMenuNumber ())
					{
						GameObject thumb = (GameObject)UnityEngine.Object.Instantiate (lvlButtons, new Vector3 (0f, 0f, -0.5f), Quaternion.identity);
						thumb.transform.parent = levelContainer;
						thumb.transform.localPosition = new Vector3(initialX,initialY,-2.0f);
						initialX += widthXPadding;
						thumb.name = "Levelsthumbs-" + i;
						thumb.tag = "levelsThumbs";
						
						
						// `setRegion`, `setLevel` and `levelFileName` are set before `_Start` is
						// called on the thumbnail.
						thumb.GetComponent<selectLevelTmp> ().setRegion(regionNum);
						thumb.GetComponent<selectLevelTmp> ().setLevel(i);
						thumb.GetComponent<selectLevelTmp> ().levelFileName (sr[i].getLevelFileName());
						thumb.GetComponent<selectLevelTmp> ()._Start ();
						
						int medals = up.getMedalion (regionNum, i);
						
						if (i > 0)
						{
							// A level is locked when the thumbnail made just before it has fewer
							// than 1 medal. The first level is always unlocked.
							if (lvls [lvls.Count - 1].gameObject.GetComponent<selectLevelTmp> ().getMedalions () < 1)
							{
								thumb.GetComponent<selectLevelTmp> ().makeLocked ();
								
							}
							else
							{
								thumb.GetComponent<selectLevelTmp> ().unlock ();
							}
						}
						else
						{
							thumb.GetComponent<selectLevelTmp> ().unlock ();
						}
						
						
						if (!isEnglish ())
						{
							// Non-English names come from the inspector array `re`. The
							// `SetArabic3dTextHindu` component is then started on the name text.
							thumb.GetComponent<selectLevelTmp> ().setName (re[regionNum].lvlname[i]);
							thumb.GetComponent<selectLevelTmp> ().textName.GetComponent<SetArabic3dTextHindu> ()._Start ();
						}
						else
						{
							thumb.GetComponent<selectLevelTmp> ().setName (sr[i].getName());
						}
						thumb.GetComponent<selectLevelTmp> ().setMedalions (medals);
						
						lvls.Add (thumb);
					}
					else
					{
						break;
					}
					i++;
				}
				initialX = initialXPosition + onePageTotalWidth * c;
				initialY  = initialY - heightYPadding;
			}
			
		}
		
		// This branch runs only on the first display, when no dots exist yet. Later calls take the
		// else branch, which destroys the old dots before building one on/off pair per page.
		if(previousRegionNumber == -1 && previousRegionNumber != regionNum)
		{
			for(int c=0;c<pageCount;c++)
			{
				GameObject onIcon = (GameObject)UnityEngine.Object.Instantiate(curPageIcon,Vector3.zero,Quaternion.identity);
				onIcon.transform.parent = pageIndicatorContainer.transform;
				// Dots are spaced 38 units apart, and the on and off dots for a page share a
				// position.
				onIcon.transform.localPosition = new Vector3(38*c,0,0);
				pageIconOn.Add(onIcon);
				onIcon.active = false;
				
				GameObject offIcon = (GameObject)UnityEngine.Object.Instantiate(pageIcon,Vector3.zero,Quaternion.identity);
				offIcon.transform.parent = pageIndicatorContainer.transform;
				offIcon.transform.localPosition = new Vector3(38*c,0,0);
				pageIconOff.Add(offIcon);
				
				offIcon.active = true;
			}
			
			
			previousRegionNumber = regionNum;	
		}
		else
		{
			for(int z=0;z<pageIconOff.Count;z++)
			{
				UnityEngine.Object.Destroy(pageIconOff[z].gameObject);
			}
			
			for(int z=0;z<pageIconOn.Count;z++)
			{
				UnityEngine.Object.Destroy(pageIconOn[z].gameObject);
			}
			pageIconOff.Clear();
			pageIconOn.Clear();
			
			for(int c=0;c<pageCount;c++)
			{
				GameObject onIcon = (GameObject)UnityEngine.Object.Instantiate(curPageIcon,Vector3.zero,Quaternion.identity);
				onIcon.transform.parent = pageIndicatorContainer.transform;
				onIcon.transform.localPosition = new Vector3(38*c,0,0);
				pageIconOn.Add(onIcon);
				onIcon.active = false;
				
				GameObject offIcon = (GameObject)UnityEngine.Object.Instantiate(pageIcon,Vector3.zero,Quaternion.identity);
				offIcon.transform.parent = pageIndicatorContainer.transform;
				offIcon.transform.localPosition = new Vector3(38*c,0,0);
				pageIconOff.Add(offIcon);
				
				offIcon.active = true;
			}
			
			previousRegionNumber = regionNum;	
		}
		
		// Centers the dot row with integer math. For example, 3 pages gives x = -(114)/2 = -57.
		pageIndicatorContainer.transform.localPosition = new Vector3(-(pageCount*38)/2,pageIndicatorContainer.transform.localPosition.y,pageIndicatorContainer.transform.localPosition.z);
		refreshPageIndicator();
	}
	
	/// <summary>
	/// Shows only the "on" dot for the current page and the "off" dots for all other pages.
	/// </summary>
	private void refreshPageIndicator()
	{
		for(int c=0;c<pageIconOn.Count;c++)
		{
			if(c == page)
			{
				pageIconOn[c].gameObject.active = true;
			}
			else
			{
				pageIconOn[c].gameObject.active = false;
			}
		}
		
		for(int c=0;c<pageIconOff.Count;c++)
		{
			if(c != page)
			{
				pageIconOff[c].gameObject.active = true;
			}
			else
			{
				pageIconOff[c].gameObject.active = false;
			}
		}
		
	}
	
	void Update()
	{
		// A swipe is tracked only with exactly one touch and more than one page. Otherwise the
		// target snaps to the current page.
		if (Input.touchCount == 1 && pageCount >1) 
		{
			touch = Input.touches [0];
			if (touch.phase == TouchPhase.Began) 
			{
				firstTouch = touch;
			} 
			else if (touch.phase == TouchPhase.Moved) 
			{
				endTouch = touch;
				// Positive when the finger moves left. On page 0 the container follows only half
				// the drag, and on other pages it follows the full drag offset.
				float xCoor = firstTouch.position.x - endTouch.position.x;
				if(page > 0)
				{
					toPosition = new Vector3(-xCoor + -onePageTotalWidth*page,0,levelContainer.position.z);
				}
				else
				{
					toPosition = new Vector3(-xCoor / 2,0,levelContainer.position.z);
				}
				makeAllLevelUntouchable();
			}	
			else if (touch.phase == TouchPhase.Ended) 
			{
				endTouch = touch;
				float xCoor = firstTouch.position.x - endTouch.position.x;
				// Drags of 100 px or less spring back. For example, a 150 px left swipe on page 0
				// of 2 goes to page 1, but the same swipe on the last page springs back.
				if(Mathf.Abs(xCoor)>100)
				{
					if(xCoor > 0)
					{
						if(page < pageCount-1)
						{
							swipeLeft();
						}
						else
						{					
							toPosition = new Vector3(-onePageTotalWidth * page,0,levelContainer.position.z);
						}
					}
					else
					{
						if(page > 0)
						{
							swiptRight();
						}
						else
						{
							toPosition = new Vector3(0,0,levelContainer.position.z);
						}
					}
				}
				else
				{
					toPosition = new Vector3(-onePageTotalWidth * page,0,levelContainer.position.z);
				}
				refreshPageIndicator();
			}
		}
		else
		{
			toPosition = new Vector3(-onePageTotalWidth * page, 0, levelContainer.position.z);
		}
		
		// Closes a fraction of the gap each frame (`deltaTime*4`), which eases the motion.
		levelContainer.position = Vector3.Lerp(levelContainer.position, toPosition, Time.deltaTime*4);
		
		// Within 5 units of the current page's position, `isDragging` is cleared on the
		// thumbnails.
		if(Mathf.Abs(levelContainer.position.x - (-onePageTotalWidth * page)) < 5)
		{
			makeAllLeveltouchable();
		}
		
	
		// Escape returns right after going back, so the other buttons are not checked that frame.
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			ML.goBack();
			ML.buttonClick_Source.Play ();
			return;
		}
		
		if (backButton.isReleased ()) 
		{
			ML.goBack ();
			ML.buttonClick_Source.Play ();
		}
		
		if(aptaFundsButton.isReleased())
		{
			aptaFunds_Screen();
			ML.buttonClick_Source.Play ();
		}
		
		if(upgradesButton.isReleased())
		{
			upgrades_Screen();
			ML.buttonClick_Source.Play();
		}
	}
	
	void aptaFunds_Screen()
	{
		ML.showOffers ();
		WSFlurryBinding.Instance.logEvent("AptaFunds_page",false);
		// Stores the region currently shown in `ML.regionTmpSelection`.
		ML.regionTmpSelection = temporaryRegionNumber;
	}
	
	void swipeLeft()
	{
			page++;
			toPosition = new Vector3(-onePageTotalWidth*page,0,levelContainer.position.z);
			Debug.Log("swiped left, page=" + page);
	}
	
	void swiptRight()
	{
		page--;
		toPosition = new Vector3(-onePageTotalWidth*page,0,levelContainer.position.z);
		Debug.Log ("swiped right, page=" + page);
	}
	
	/// <summary>
	/// Stops at the first thumbnail already marked dragging. Since all flags are set together,
	/// later drag frames return immediately.
	/// </summary>
	public void makeAllLevelUntouchable()
	{
		foreach (GameObject thumb in lvls) 
		{
			if(thumb.GetComponent<selectLevelTmp>().isDragging)
			{
				return;
			}
			else
			{
				thumb.GetComponent<selectLevelTmp>().isDragging = true;
			}
		}
		Debug.Log(">>>>>>>>>>>>>>>>>>>>>>>the button is untouchable");
	}
	
	/// <summary>
	/// Stops at the first thumbnail not marked dragging, so it clears flags only from the start of
	/// the list.
	/// </summary>
	void makeAllLeveltouchable()
	{
		foreach(GameObject thumb in lvls)
		{
			if(thumb.GetComponent<selectLevelTmp>().isDragging)
			{
				thumb.GetComponent<selectLevelTmp>().isDragging = false;
			}
			else
			{
				break;
			}
		}
	}
	

	#region Functions
	/// <summary>
	/// Shows the upgrade confirmation only when PlayerPrefs "screen" is "levels" and upgrades are
	/// available. "screen" is always reset to "main", so a second call shows nothing. Non-English
	/// text always passes "upgrades" plus `true` and the count.
	/// </summary>
	void displayUpgradesMessage(int regionNum)
	{
		if(PlayerPrefs.GetString("screen") == "levels")
		{
			UserProgress up = new UserProgress();
			int availableUpgrades = up.AvailableUpgrades(regionNum);
			if(availableUpgrades > 0)
			{
				ML.confirmationScreen.GetComponent<confirmationLoop>().Type = confirmationLoop.type.upgrade;
				ML.confirmationScreen.GetComponent<confirmationLoop>().setMenuLoopLink(ML);
				if(availableUpgrades >1)
				{
					
					if(isEnglish())
					{
						ML.confirmationScreen.GetComponent<confirmationLoop>().setUpgradeText(availableUpgrades + " upgrades",false,0);
					}
					else
					{
						ML.confirmationScreen.GetComponent<confirmationLoop>().setUpgradeText(availableUpgrades + " upgrades",true,availableUpgrades);
					}
				}
				else
				{
					if(isEnglish())
					{
						ML.confirmationScreen.GetComponent<confirmationLoop>().setUpgradeText(availableUpgrades + " upgrade",false,0);
					}
					else
					{
						ML.confirmationScreen.GetComponent<confirmationLoop>().setUpgradeText(availableUpgrades + " upgrades",true,availableUpgrades);
					}
				}
				
				ML.confirmationScreen.SetActive(true);
				
			}
		}
		PlayerPrefs.SetString("screen","main");
	}
	
	/// <summary>
	/// Shows the upgrades screen for the current language and pushes it on `ML.undoPool`. The
	/// element below it on the pool is then hidden.
	/// </summary>
	public void upgrades_Screen()
	{
		if(isEnglish())
		{
			ML.upgradesScreen.SetActive(true);
			ML.upgradesScreen.GetComponent<upgradeLoop>().setMenuLoopLink(ML);
			ML.upgradesScreen.GetComponent<upgradeLoop>()._Start();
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

	
	#endregion
}
