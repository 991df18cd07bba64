/*
 * Runs the car upgrade screen, where aptaFunds are spent on six weapon upgrade slots for the car
 * at index carRegion. _Start loads the progress file, creating it first when missing, and takes
 * the medalion thresholds from the regions screen and the car index from the "rgn" preference.
 * refreshCars then shows that car and refreshUpgrades unlocks or locks its slots. Update turns
 * slot taps into purchases that are charged, saved and logged, and handles moving between cars and
 * screens. The balance is kept in step across the aptaFunds field, ML.AptaFunds and the progress
 * file.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class upgradeLoop : menuManager {
    /// <summary>
    /// buttons, levels and upgradesName are parallel by slot, and a slot index is cast to
    /// UserProgress.weaponType. Update walks buttons.Length while indexing levels, so both arrays
    /// need the same length.
    /// </summary>
    public TouchButton [] buttons = new TouchButton[6];
    public upgradeLevel[] levels = new upgradeLevel[6];

    public string [] upgradesName = new string[6] {"Tesla", "Rocket Launcher", "Machine Gun", "Sheild", "Repair", "Boost"};

    public TouchButton fullUpgrade;
    public TouchButton restoreUpgrade;
    public TouchButton aptaFundsButotn;

    /// <summary>
    /// Replaced from the progress file in _Start before it is used.
    /// </summary>
    uint aptaFunds = 130000;

    public TouchButton next;
    public TouchButton previous;
    public TouchButton customize;
    public GameObject[] Cars;
    int[] regionsMedalions;
    public GameObject carHolder;
    public GameObject LockKey;
    public GameObject custumizeIcon;
    public string[] FUProducts;
    bool canMakePayments;
    bool displayed;
    bool fullyupgraded = false;

    public bool connectedToStore;
    public GameObject LoadingIcon;
    public GameObject fullUpgradeText;
    public TextMesh formatedPrice;
    string userID;
    UserProgress up;
    // Set initial values first
    int totalMedalions;
    public int carRegion = 0;
    private string[] productIdentifiers;

    const long bannerPlacementId = 0L;

    public void _Start()
    {
		// Needs ML already linked. The array reference is shared with regionsLoop, not copied.
		regionsMedalions = ML.regionScreen.GetComponent<regionsLoop>().regionsMedalions;

        dataStream ds = new dataStream();
        ds.setFileName("userProgress.wix",true);
        up = new UserProgress();
        // The file is created first so the funds and upgrade reads below have something to read.
        if (!ds.checkIfFileExists())
        {
            up.Create();
        }
        aptaFunds = up.getAptaFundsFromFile();
        ML.AptaFunds = (int)aptaFunds;
        up.loadCarUpgradesFromFile();

        loadUserAptaFundsFromFile();
        refreshAptaDisplay();
		refreshAptaText ();

        // Must be set before refreshCars and refreshUpgrades, which compare it with
        // regionsMedalions[carRegion].
        totalMedalions = up.getTotalMedalion();
        
        // Written by regionsLoop when a region is tapped; reads 0 if the key was never written.
        carRegion = PlayerPrefs.GetInt("rgn");

        refreshCars();
        refreshUpgrades();
        InMobiAndroid.createBanner(InMobiAdPosition.BottomCenter, ML._appId, bannerPlacementId, 320, Mathf.CeilToInt(Screen.height * 50 / 800), 30);
		WSFlurryBinding.Instance.logEvent ("Upgrades_page");
        displayed = false;
        canMakePayments = true;       
        isCarFullUpgrade(carRegion);
        GoKitLite.init();
        // Tweens the customize button toward alpha 0.4 and back in a ping-pong loop. When an
        // "icon" child exists, its first child gets the same tween.
        GoKitLite.instance.colorTo(customize.gameObject.transform, 0.4f, new Color(1, 1, 1, 0.4f), 0, GoKitLiteEasing.Sinusoidal.EaseInOut).setLoopType(GoKitLite.LoopType.PingPong);
        if(customize.transform.FindChild("icon")!=null)
            GoKitLite.instance.colorTo(customize.transform.GetChild(0).transform, 0.4f, new Color(1, 1, 1, 0.4f), 0, GoKitLiteEasing.Sinusoidal.EaseInOut).setLoopType(GoKitLite.LoopType.PingPong);
    }

    /// <summary>
    /// Reloads upgrade levels from the file and hides the full upgrade button when this car is
    /// fully upgraded; otherwise it leaves the button as it was. isCarFullUpgraded does the same
    /// and also returns the result.
    /// </summary>
    void isCarFullUpgrade(int regionNumber)
    {
        up.loadCarUpgradesFromFile();

        fullyupgraded = up.isCarFullyUpgraded(regionNumber);

        if(fullyupgraded)
        {
            fullUpgrade.collider.enabled = false;
            fullUpgrade.gameObject.SetActive(false);
        }
    }

    bool isCarFullUpgraded(int regionNumber)
    {
        up.loadCarUpgradesFromFile();

        fullyupgraded = up.isCarFullyUpgraded(regionNumber);

        if (fullyupgraded)
        {
            fullUpgrade.collider.enabled = false;
            fullUpgrade.gameObject.SetActive(false);
			return true;
        }

		return false;
    }

    /// <summary>
    /// Mirrors the field into ML.AptaFunds and the on-screen text. In Arabic, the text component is
    /// restarted after the text changes.
    /// </summary>
    private void refreshAptaDisplay()
    {
        ML.AptaFunds = (int)aptaFunds;
        apta.text = aptaFunds + "";
        if (!isEnglish())
            apta.GetComponent<SetArabic3dTextHindu>()._Start();
    }

    public void aptaFunds_Screen()
    {
        ML.showOffers();
        WSFlurryBinding.Instance.logEvent ("AptaFunds_page");
    }

    public void refreshUpgrades()
    {
        // A locked car disables all six slots, shows their lock keys and hides the purchase
        // widgets; an unlocked car shows them again.
        if (regionsMedalions[carRegion] <= totalMedalions)
        {
            restoreUpgrade.gameObject.SetActive(true);
            fullUpgrade.gameObject.SetActive(true);
            formatedPrice.gameObject.SetActive(true);
            // Example: a threshold of 20 with 25 medalions unlocks the car. Each slot's button is
            // levels[i].transform.parent.parent, and a slot already at upgrade 10 keeps its
            // collider off so it takes no more taps.
            for (int i = 0; i < levels.Length; i++)
            {
                levels[i].transform.parent.parent.gameObject.GetComponent<TouchButton>().enabled = true;
                levels[i].transform.parent.parent.gameObject.GetComponent<BoxCollider>().enabled = true;
                levels[i].transform.parent.parent.FindChild("lockKey").gameObject.SetActive(false);
                levels[i].transform.parent.gameObject.SetActive(true);
                levels[i].setUpgrade(up.getCarUpgrdeValue(carRegion, (UserProgress.weaponType)i));
                if (levels[i].getUpgrade() == 10)
                    levels[i].transform.parent.parent.gameObject.GetComponent<BoxCollider>().enabled = false;
            }
        }
        else
        {
            restoreUpgrade.gameObject.SetActive(false);
            fullUpgrade.gameObject.SetActive(false);
            formatedPrice.gameObject.SetActive(false);
            for (int i = 0; i < levels.Length; i++)
            {
                levels[i].transform.parent.parent.gameObject.GetComponent<TouchButton>().enabled = false;
                levels[i].transform.parent.parent.gameObject.GetComponent<BoxCollider>().enabled = false;
                levels[i].transform.parent.parent.FindChild("lockKey").gameObject.SetActive(true);
                levels[i].transform.parent.gameObject.SetActive(false);
            }
        }
	}

    /// <summary>
    /// Uses the same push-then-hide undoPool order as the other screen changes, choosing the
    /// English or Arabic customize screen.
    /// </summary>
    public void customize_Screen()
    {
        if(isEnglish())
        {
            ML.customize.GetComponent<customizeLoop>().setMenuLoopLink(ML);
            ML.customize.GetComponent<customizeLoop>()._Start();
            ML.customize.SetActive(true);
            ML.undoPool.push(ML.customize);
            ML.undoPool.getSecondTopElement().SetActive(false);
        }
        else
        {
            ML.customizeAr.SetActive(true);
            ML.customizeAr.GetComponent<customizeLoop>().setMenuLoopLink(ML);
            ML.customizeAr.GetComponent<customizeLoop>()._Start();
            ML.undoPool.push(ML.customizeAr);
            ML.undoPool.getSecondTopElement().SetActive(false);
        }
    }

    /// <summary>
    /// Callers check num &lt;= aptaFunds first, since the unsigned subtraction would otherwise
    /// wrap. Memory, file and display are updated together.
    /// </summary>
    void decreaseAptaFunds(uint num)
    {
        aptaFunds -= num;
        up.decreaseAptaFundsFromFile(num);
        refreshAptaDisplay();
    }

    void increaseAptaFunds(uint num)
    {
        aptaFunds += num;
        up.incrementAptaFundsToFile(num);
        refreshAptaDisplay();
    }

    void loadUserAptaFundsFromFile()
    {
        aptaFunds = up.getAptaFundsFromFile();
        ML.AptaFunds = (int)aptaFunds;
        refreshAptaDisplay();
    }

    /// <summary>
    /// Shows only Cars[carRegion] and sets the next/previous arrows: index 0 hides previous and
    /// index 3 hides next. Any other index leaves the cars untouched. The index is then saved as
    /// "upgradeCar", paint is applied, and the car is tinted by its lock state.
    /// </summary>
    void refreshCars()
    {
        switch (carRegion)
        {
            case 0:
                carRegion = 0;
                for (int i = 0; i < Cars.Length; i++)
                    Cars[i].SetActive(false);
                Cars[0].SetActive(true);
                next.gameObject.SetActive(true);
                previous.gameObject.SetActive(false);
                break;

            case 1:
                carRegion = 1;
                for (int i = 0; i < Cars.Length; i++)
                    Cars[i].SetActive(false);
                Cars[1].SetActive(true);
                next.gameObject.SetActive(true);
                previous.gameObject.SetActive(true);
                break;

            case 2:
                carRegion = 2;
                for (int i = 0; i < Cars.Length; i++)
                    Cars[i].SetActive(false);
                Cars[2].SetActive(true);
                next.gameObject.SetActive(true);
                previous.gameObject.SetActive(true);
                break;

            case 3:
                carRegion = 3;
                for (int i = 0; i < Cars.Length; i++)
                    Cars[i].SetActive(false);
                Cars[3].SetActive(true);
                next.gameObject.SetActive(false);
                previous.gameObject.SetActive(true);
                break;
            default:
                break;
        }        

        PlayerPrefs.SetInt("upgradeCar", carRegion);

        refreshPaint();

        // Tints sharedMaterial, so every object sharing those materials changes too. A locked car
        // is darkened to about 12% grey and shows LockKey.
        if (regionsMedalions[carRegion] <= totalMedalions)
        {
            foreach (MeshRenderer m in Cars[carRegion].GetComponentsInChildren<MeshRenderer>())
                m.sharedMaterial.SetColor("_Color", new Color(1, 1, 1, 1));
            LockKey.SetActive(false);
        }
        else
        {
            foreach (MeshRenderer m in Cars[carRegion].GetComponentsInChildren<MeshRenderer>())
                m.sharedMaterial.SetColor("_Color", new Color(0.117f, 0.117f, 0.117f, 1));
            LockKey.SetActive(true);
        }

    }
	
    /// <summary>
    /// Ends the store loading state; price defaults to "..." when the caller has none.
    /// </summary>
    public void stopLoadingStore(string price="...")
    {
        LoadingIcon.SetActive(false);
        fullUpgradeText.SetActive(true);
        restoreUpgrade.gameObject.SetActive(true);
        formatedPrice.gameObject.SetActive(true);
        formatedPrice.text = price;
    }

    public void playLoadingStore()
    {
        LoadingIcon.SetActive(true);
        fullUpgradeText.SetActive(false);
        restoreUpgrade.gameObject.SetActive(false);
        formatedPrice.gameObject.SetActive(false);
    }

	// Update is called once per frame
	void Update () {
        // Only slots below full react. Example: with aptaFunds at 500 and a cost of 300, funds
        // drop to 200, the slot rises one level and is saved to the file. With a cost of 600, the
        // confirmation screen opens with type apta instead.
        for (int i = 0; i < buttons.Length; i++)
        {
            if (!levels[i].isFull())
            {
                if (buttons[i].isReleased() || buttons[i].isReleasedOutside())
                {
                    uint num = levels[i].getAptaFundsRequirments();
                    if (num <= aptaFunds)
                    {
                        // Charges the cost of the current level before incrementing. The analytics
                        // entry below records that same cost.
                        decreaseAptaFunds(levels[i].getAptaFundsRequirments());
                        levels[i].incrementUpgrade(1);
                        up.setCarUpgrade(carRegion, (UserProgress.weaponType)i, levels[i].getUpgrade());
                        up.saveCarUpgradesToFile();


                        Dictionary<string, string> articleParams = new Dictionary<string, string>();
                        articleParams.Add("Car " + carRegion, upgradesName[i] + " " + num);
                        WSFlurryBinding.Instance.logEvent ("Upgrades_page", articleParams);
                        // Rechecks the full state after every purchase so the full upgrade
                        // button's collider follows it.
                        if (isCarFullUpgraded (carRegion)) {
							fullUpgrade.collider.enabled = false;
                            fullyupgraded = false;
						} else {
							fullUpgrade.collider.enabled = true;
						}
                    }
                    else
                    {
                        ML.confirmationScreen.GetComponent<confirmationLoop>().setMenuLoopLink(ML);
                        ML.confirmationScreen.GetComponent<confirmationLoop>().Type = confirmationLoop.type.apta;
                        ML.confirmationScreen.SetActive(true);
                    }
                }
            }
        }
        
        if (aptaFundsButotn.isReleased())
        {
            aptaFunds_Screen();
            ML.buttonClick_Source.Play();
            // The banner created in _Start is destroyed whenever this screen hands over to
            // another.
            InMobiAndroid.destroyBanner();
        }

        // Escape is checked after purchases, so a slot released in the same frame is still bought.
        // The return skips the remaining buttons and the car rotation.
        if(Input.GetKeyDown(KeyCode.Escape))
        {
            ML.goBack();
            ML.buttonClick_Source.Play();
            InMobiAndroid.destroyBanner();
            return;
        }

        if(backButton.isReleased())
        {
            ML.goBack();
            ML.buttonClick_Source.Play();
            InMobiAndroid.destroyBanner();
        }

        if(customize.isReleased())
        {
            customize_Screen();
            InMobiAndroid.destroyBanner();
        }

        if(next.isReleased())
        {
            nextCar();
        }
        if(previous.isReleased())
        {
            previousCar();
        }

        // Turns 0.8 degrees about y each frame, so the spin speed follows the frame rate.
        carHolder.gameObject.transform.Rotate(new Vector3(0, -0.8f, 0));
    }

    public void nextCar()
    {
        // Allows 0 up to Cars.Length - 2. carRegion += 1 changes the field and passes the new
        // value, so from carRegion 1 the stored car becomes 2 before the refreshes run.
        if (carRegion >= 0 && carRegion < Cars.Length - 1)
        {

            isCarFullUpgrade(carRegion);
            up.setCurrentCarRegion(carRegion += 1);
            refreshCars();
            refreshUpgrades();
			if (isCarFullUpgraded (carRegion)) {
				fullUpgrade.collider.enabled = false;
				formatedPrice.gameObject.SetActive(false);
                fullyupgraded = false;
			} else {
				fullUpgrade.collider.enabled = true;
			}

        }
    }

    public void previousCar()
    {
        Debug.Log("current Car: " + up.getCurrentCarRegion());
        // Mirrors nextCar: it allows 1 up to Cars.Length - 1 and steps down by one.
        if (carRegion > 0 && carRegion <= Cars.Length - 1)
        {
            isCarFullUpgrade(carRegion);
            up.setCurrentCarRegion(carRegion -= 1);
            refreshCars();
            refreshUpgrades();
			if (isCarFullUpgraded (carRegion)) {
				fullUpgrade.collider.enabled = false;
				formatedPrice.gameObject.SetActive(false);
                fullyupgraded = false;
			} else {
				fullUpgrade.collider.enabled = true;
			}
        }
    }

    /// <summary>
    /// A flag of -1 from storeSystem selects the car's default chassis and Lab materials. Any other
    /// flag indexes the English customize screen's paint tables by carRegion and flag.
    /// </summary>
    void refreshPaint()
    {
        storeSystem ss = new storeSystem();
        int paintFlag = ss.getCurrentCarFlag();
        if (paintFlag != -1)
        {

            foreach (GameObject temp in Cars[carRegion].GetComponent<previewCar>().Chassis)
            {
                temp.renderer.sharedMaterial = ML.customize.GetComponent<customizeLoop>().Region[carRegion].CarMaterial[paintFlag];
            }
            Cars[carRegion].GetComponent<previewCar>().Lab.renderer.sharedMaterial = ML.customize.GetComponent<customizeLoop>().LabMaterial[paintFlag];
        }
        else
        {
            foreach (GameObject temp in Cars[carRegion].GetComponent<previewCar>().Chassis)
            {
                temp.renderer.sharedMaterial = ML.customize.GetComponent<customizeLoop>().defaultCarMaterial[carRegion];
            }
            Cars[carRegion].GetComponent<previewCar>().Lab.renderer.sharedMaterial = ML.customize.GetComponent<customizeLoop>().DefaultLabMaterial[carRegion];
        }
    }
}
