/*
 * Runs the car customisation screen. The player scrolls a strip of flag buttons along the bottom
 * of the screen, previews a flag's materials on the current car, buys flags with funds and sets
 * one as the car's flag. _Start collects product IDs, loads the store file, restores the saved car
 * index and refreshes the car, the selection mark and the ownership marks. Update handles swipes,
 * eases the strip toward toPosition, spins the car and processes the buttons. Ownership and the
 * chosen flag are read through ss, and the store file is reloaded before ownership checks.
 */
using UnityEngine;

/// <summary>
/// Holds one array per car region, indexed by flag number. Region[r].CarMaterial[f] is the chassis
/// material for flag f on car r.
/// </summary>
[System.Serializable]
public class CarMaterials{
	public Material[] CarMaterial;
}
public class customizeLoop : menuManager {
	public bool off;




	public Transform flagContainer;
	/// <summary>
	/// The default arrays are indexed by car region and are used when no flag (-1) is chosen.
	/// LabMaterial is indexed by flag.
	/// </summary>
	public Material[] DefaultLabMaterial,defaultCarMaterial,LabMaterial;
	public CarMaterials[] Region;
	public Transform carHolder;
	public previewCar[] Cars;
	/// <summary>
	/// Indexes Cars, Region and the default arrays. nextCar and previousCar change it only within
	/// 0..Cars.Length-1.
	/// </summary>
	public int currentCarRegion=0;
	public TouchButton[] Flags;
	public TextMesh flagNames,flagNamesAr;
	public GameObject LockKey;

	public TouchButton setFlagButton;
	public TouchButton restorePurchasesButton;
	public TouchButton buyFlagButton;
	public TouchButton noneButton;
	public TouchButton next,prev,nxtC,prevC,aptaFundsButotn;
	public string[] englishFlagName;
	public string[] arabicFlagName;
	/// <summary>
	/// -1 means no flag. It is set by a flag tap, the none button and refreshCarFlagSelection.
	/// </summary>
	private int currentFlagIndex=0;

	/// <summary>
	/// The position the flag strip eases toward each frame. Swipes, the next/prev arrows and the
	/// clamps in Update write it.
	/// </summary>
	private Vector3 toPosition=Vector3.zero;

	Touch firstTouch;
	Touch endTouch;
	Touch touch;
	Vector3 initPos;
	/// <summary>
	/// Medallion threshold for each car region. A car is locked while its entry is greater than
	/// ML.Medalions.
	/// </summary>
	private int[] regionsMedalions;

	private bool canMakePayments=true;
	/// <summary>
	/// False while the current car is locked, which makes Update ignore flag taps.
	/// </summary>
	private bool canClick=true;
	public bool connectedToStore= true;
	UserProgress up;

	storeSystem ss;
	private System.Collections.Generic.List<string> productIdentifiers;
	private bool displayed=false;
	// Use this for initialization
	public void _Start () {
		up = new UserProgress();
		refreshAptaText();
		displayed=false;
		productIdentifiers = new System.Collections.Generic.List<string>();
		for(int c=0 ; c < Flags.Length ; c++)
		{
			// Builds one product ID per flag, in Flags order, from each flag's flagProduct
			// component.
			productIdentifiers.Add(Flags[c].transform.gameObject.GetComponent<flagProduct>().ProductID.ToString());
		}
		
		canMakePayments=true;
		ss = new storeSystem ();
		ss.LoadFile ();
		initPos=toPosition=flagContainer.position;
		regionsMedalions=ML.regionScreen.GetComponent<regionsLoop> ().regionsMedalions;
		// PlayerPrefs.GetInt returns 0 when the key is missing, so the first car is the default.
		currentCarRegion=PlayerPrefs.GetInt ("upgradeCar");
		restorePurchasesButton.gameObject.SetActive (false);
		buyFlagButton.gameObject.SetActive (false);
		setFlagButton.gameObject.SetActive (false);
		refreshCar ();
		refreshCarFlagSelection ();
		checkUserFlagPurchase();

			// Sets the car arrows at either end of the range; a middle index leaves them
			// unchanged. With a single car both checks match and the second wins, which shows next
			// and hides prev.
			if(currentCarRegion==Cars.Length-1)
			{
				nxtC.gameObject.SetActive(false);
				prevC.gameObject.SetActive(true);
			}
			if(currentCarRegion==0)
			{
				nxtC.gameObject.SetActive(true);
				prevC.gameObject.SetActive(false);
			}
	

	}
	
	
	/// <summary>
	/// Runs _Start again on pause or resume only when the loading overlay reports done.
	/// </summary>
	void OnApplicationPause(){
		if(ML.UnityLoading.GetComponent<unityLoadingLoop>().getStats() == unityLoadingLoop.stat.done){
			_Start();
		}
	}
	
	
	// Update is called once per frame
	void Update () {
		if(off)
			return;
			// Only single-touch input moves the strip. Touch y is measured from the bottom, so the
			// strip is the lower 23.4% of the screen. A touch starting there records both the
			// start point and the container position. A touch starting above records only the
			// start point.
			if(Input.touchCount==1)
			{
				touch=Input.touches[0];
				if(touch.phase==TouchPhase.Began)
				{
					if(touch.position.y< Screen.height*0.234f)
					{
						firstTouch=touch;
						initPos=flagContainer.position;
					}
					if(touch.position.y> Screen.height*0.234f)
					{
						firstTouch=touch;
					}
				}
				
				if(touch.phase==TouchPhase.Moved)
				{
					if(touch.position.y< Screen.height*0.234f)
					{
						endTouch=touch;
						// The strip follows the finger. toPosition.x = -delta = initX + (currentX
						// - startX). Example: with initX 0, a finger moving from x 500 to 400
						// gives delta 100 and a target of -100. Flag buttons are disabled while
						// dragging.
						float delta=((firstTouch.position.x-endTouch.position.x)-initPos.x);
						toPosition=new Vector3(-delta,initPos.y,flagContainer.position.z);
						makeAllFlagsUntouchable();
					}
				}
				
				if(touch.phase==TouchPhase.Ended)
				{
					if(touch.position.y< Screen.height*0.234f)
					{
						if(touch.position.y< Screen.height*0.234f)
						{
							endTouch=touch;
							float delta=((firstTouch.position.x-endTouch.position.x)-initPos.x);
							toPosition=new Vector3(-delta,initPos.y,flagContainer.position.z);
							makeAllFlagsTouchable();
						}
					}
					// A drag that ends above the strip gives the flags back too.
					else
						makeAllFlagsTouchable();
				}
				
			}
			
			// Clamps the target. Past 200 it snaps to 0. The left limit is -224.5 for each flag
			// beyond seven, so 10 flags give -224.5 × 3 = -673.5.
			if(toPosition.x>200)
			{
				toPosition=new Vector3(0,initPos.y,flagContainer.position.z);
			}
			if(toPosition.x<-224.5f*(Flags.Length-7))
			{
				toPosition=new Vector3(-224.5f*(Flags.Length-7),initPos.y,flagContainer.position.z);
			}
			
			
			// A lerp factor of deltaTime*4 covers that fraction of the remaining distance each
			// frame, which gives an ease-out. The car turns a fixed 0.8 degrees per frame.
			flagContainer.position=Vector3.Lerp(flagContainer.position,toPosition,Time.deltaTime*4);
			carHolder.gameObject.transform.Rotate(new Vector3(0,-0.8f,0));

			// A tap previews the flag even when it is not owned. Unowned flags show Buy; owned
			// flags show Set unless the flag is already the car's. While the car is locked, taps
			// are ignored.
			for(int i=0;i<Flags.Length;i++)
			{
				if(Flags[i].isReleased() || Flags[i].isReleasedOutside())
				{
					if(canClick)
					{
						previewCarTexture(currentCarRegion,i);
						currentFlagIndex=i;

						if(!ss.isFlagBought(i))
						{
							
							buyFlagButton.gameObject.SetActive(true);
							setFlagButton.gameObject.SetActive(false);
						}
						else
						{
							buyFlagButton.gameObject.SetActive(false);
							if(ss.getCurrentCarFlag()== i)
							{
								setFlagButton.gameObject.SetActive(false);
							}
							else
							{
								setFlagButton.gameObject.SetActive(true);
							}
							
						}			
						checkUserFlagPurchase();
					}					

				}
			}


		// Escape returns before the buy, set, none and arrow buttons are read this frame.
		if (Input.GetKeyDown (KeyCode.Escape)) {
			ML.goBack();
			ML.buttonClick_Source.Play ();
			return;
		}
		if(backButton.isReleased())
		{
			ML.goBack();
			ML.buttonClick_Source.Play ();
		}

		// A flag costs a fixed 300000 funds; with fewer, only a log line is written. After paying,
		// the flag is marked bought and an analytics event named after the English flag name is
		// logged. The funds total is then reread from file into ML.AptaFunds and the label. Set
		// appears unless this flag is already the car's.
		if(buyFlagButton.isReleased() || buyFlagButton.isReleasedOutside())
		{
			if(up.getAptaFundsFromFile()>= 300000){
				ss.buyFlag(currentFlagIndex,true);
				WSFlurryBinding.Instance.logEvent("flag_"+englishFlagName[currentFlagIndex]+"_bought", false);
				up.decreaseAptaFundsFromFile(300000);
				buyFlagButton.gameObject.SetActive(false);
				if(ss.getCurrentCarFlag() != getCurrentFlagIndex())
				{
					setFlagButton.gameObject.SetActive(true);
				}
				checkUserFlagPurchase();
				ML.AptaFunds=(int)up.getAptaFundsFromFile();
				apta.text=ML.AptaFunds.ToString();
				if(!isEnglish())
				 	apta.GetComponent<SetArabic3dTextHindu>()._Start();
			}
			else{
				Debug.Log("no funds");
			}		
		}




			// Saves currentFlagIndex as the car's flag (it is -1 after the none button), then
			// moves the selection mark to match.
			if(setFlagButton.isReleased() || setFlagButton.isReleasedOutside())
			{
				ss.setCar(currentFlagIndex);
				refreshCarFlagSelection();
				setFlagButton.gameObject.SetActive(false);
			}


		if(aptaFundsButotn.isReleased())
		{
			aptaFunds_Screen();
			ML.buttonClick_Source.Play ();
		}

		// Previews the region's default materials and sets currentFlagIndex to -1. Set stays
		// visible only if the car currently has a flag that would be cleared.
		if(noneButton.isReleased() || noneButton.isReleasedOutside())
		{
			buyFlagButton.gameObject.SetActive(false);
			setFlagButton.gameObject.SetActive(true);
			currentFlagIndex=-1;
			previewCarTexture(currentCarRegion,-1);
			
			if(ss.getCurrentCarFlag()==-1)
			{
				setFlagButton.gameObject.SetActive(false);
			}
			else
			{
				setFlagButton.gameObject.SetActive(true);
			}
		}

		// The arrows shift the target by 500 units. The clamps above correct any overshoot on the
		// next frame.
		if(next.isReleased()|| next.isReleasedOutside())
		{

			toPosition=new Vector3(toPosition.x-500,toPosition.y,toPosition.z);
		}
		if(prev.isReleased()|| prev.isReleasedOutside())
		{

			toPosition=new Vector3(toPosition.x+500,toPosition.y,toPosition.z);
		}
		if(nxtC.isReleased()|| nxtC.isReleasedOutside())
		{
			nextCar();
		}
		if(prevC.isReleased()|| prevC.isReleasedOutside())
		{ 
			previousCar();
			
		}
	}

	/// <summary>
	/// Turns off every flag's TouchButton component for the length of a drag. The Ended phase turns
	/// them back on through makeAllFlagsTouchable.
	/// </summary>
	void makeAllFlagsUntouchable()
	{
		for(int i=0 ; i < Flags.Length; i++)
		{
			Flags[i].enabled=false;
		}
	}
	void makeAllFlagsTouchable()
	{
		for(int i=0 ; i < Flags.Length; i++)
		{
			Flags[i].enabled=true;
		}
	}


	public int getCurrentFlagIndex()
	{
		return currentFlagIndex;
	}


	/// <summary>
	/// Reloads the store file and hides both buttons. It then shows Set for an owned flag other
	/// than the car's, or Buy for an unowned flag only while canMakePayments and connectedToStore
	/// are both true.
	/// </summary>
	public void refreshSetBuyButtons(){
		buyFlagButton.gameObject.SetActive(false);
		setFlagButton.gameObject.SetActive(false);
		ss.LoadFile ();
		if (ss.isFlagBought (currentFlagIndex)) {			
			buyFlagButton.gameObject.SetActive (false);
			Debug.Log("SS Index: "+ss.getCurrentCarFlag()+"| "+currentFlagIndex);
			if (ss.getCurrentCarFlag () != currentFlagIndex) {
				setFlagButton.gameObject.SetActive (true);
			} else {
				setFlagButton.gameObject.SetActive (false);
			}
			
		
		} else if(canMakePayments && connectedToStore){

			buyFlagButton.gameObject.SetActive (true);
			setFlagButton.gameObject.SetActive (false);
		}
	}



	/// <summary>
	/// Child 0 of each flag is its ownership mark, shown only for bought flags. Child 1 is the
	/// selection mark used by refreshCarFlagSelection.
	/// </summary>
	public void checkUserFlagPurchase()
	{
		ss.LoadFile ();
		for(int c=0 ; c < Flags.Length ; c++)
		{
			if(!ss.isFlagBought(c))
			{
				Flags[c].transform.GetChild(0).gameObject.SetActive(false);
			}
			else
			{
				Flags[c].transform.GetChild(0).gameObject.SetActive(true);

			}
		}

	}


	/// <summary>
	/// CountryNumber -1 restores the region's default chassis and lab materials and clears the
	/// name. Any other value indexes the material and name arrays, so it must be a valid flag
	/// index.
	/// </summary>
	void previewCarTexture(int carRegion,int CountryNumber)
	{
		if(CountryNumber != -1)
		{
			foreach(GameObject g in Cars[carRegion].Chassis)
			{
				g.renderer.sharedMaterial=Region[carRegion].CarMaterial[CountryNumber];
			}
			Cars[carRegion].Lab.renderer.sharedMaterial=LabMaterial[CountryNumber];
			if(isEnglish())
				flagNames.text=englishFlagName[CountryNumber];
			else{
				flagNamesAr.GetComponent<SetArabic3dText>().text=arabicFlagName[CountryNumber];
				flagNamesAr.GetComponent<SetArabic3dText>().updateText();
			}
		}
		else
		{
			foreach(GameObject g in Cars[carRegion].Chassis)
			{
				g.renderer.sharedMaterial=defaultCarMaterial[carRegion];
			}
			Cars[carRegion].Lab.renderer.sharedMaterial=DefaultLabMaterial[carRegion];
			if(isEnglish())
				flagNames.text=string.Empty;
			else{
				flagNamesAr.text=" ";
				flagNamesAr.GetComponent<SetArabic3dText>().updateText();
			}
		}
	}

	/// <summary>
	/// Shows only the current car and applies its saved flag. The car is locked when its medallion
	/// threshold is greater than ML.Medalions, which also turns canClick off.
	/// </summary>
	void refreshCar()
	{
		
		for(int i=0;i<Cars.Length;i++)
		{
			Cars[i].gameObject.SetActive(false);
		}
		Cars[currentCarRegion].gameObject.SetActive(true);
		previewCarTexture(currentCarRegion,ss.getCurrentCarFlag());
		Debug.Log("medalions: "+ML.Medalions);
		if(regionsMedalions[currentCarRegion] > ML.Medalions)
		{	
			// SetColor on sharedMaterial edits the material itself, so every renderer using it is
			// tinted. A locked car is darkened to 0.117 grey, and an unlocked car is reset to
			// white.
			foreach(MeshRenderer m in Cars[currentCarRegion].GetComponentsInChildren<MeshRenderer>())
			{
				m.sharedMaterial.SetColor("_Color",new Color(0.117f,0.117f,0.117f,1));
			}
			LockKey.SetActive(true);
			canClick=false;
		}
		else
		{
			foreach(MeshRenderer m in Cars[currentCarRegion].GetComponentsInChildren<MeshRenderer>())
			{
				m.sharedMaterial.SetColor("_Color",new Color(1,1,1,1));
			}
			LockKey.SetActive(false);
			canClick=true;
		}
	}



	/// <summary>
	/// Moves the selection mark to the saved flag and sets currentFlagIndex to match. For -1, the
	/// none button's mark is lit instead.
	/// </summary>
	void refreshCarFlagSelection()
	{
		for(int i=0;i<Flags.Length;i++)
		{
			Flags[i].transform.GetChild(1).gameObject.SetActive(false);
		}
		int index=ss.getCurrentCarFlag();
		currentFlagIndex=index;
		if(index!=-1){
			Flags[index].transform.GetChild(1).gameObject.SetActive(true);
			noneButton.transform.GetChild(0).gameObject.SetActive(false);
		}
		else
			noneButton.transform.GetChild(0).gameObject.SetActive(true);
		
	}
	/// <summary>
	/// Opens the offers through ML.showOffers and logs a page-view analytics event.
	/// </summary>
	public void aptaFunds_Screen(){
		ML.showOffers ();
		WSFlurryBinding.Instance.logEvent("AptaFunds_page", false);
	}

	/// <summary>
	/// Advances only below the last index. refreshCar then applies the saved flag after the
	/// preview, so the car shows its saved flag. At the last index next is hidden.
	/// </summary>
	void nextCar()
	{
		if(currentCarRegion>=0 && currentCarRegion<Cars.Length-1)
		{
			
			currentCarRegion++;
			previewCarTexture(currentCarRegion,currentFlagIndex);
			refreshCar();
			
		}
		if(currentCarRegion==Cars.Length-1)
		{
			
			nxtC.gameObject.SetActive(false);
			prevC.gameObject.SetActive(true);
		}
		else
		{
			nxtC.gameObject.SetActive(true);
			prevC.gameObject.SetActive(true);
		}
	}
	
	/// <summary>
	/// Steps back only above index 0, with the same refresh as nextCar. At index 0 prev is hidden.
	/// </summary>
	void previousCar()
	{
		if(currentCarRegion>0 && currentCarRegion<Cars.Length)
		{
			currentCarRegion--;
			previewCarTexture(currentCarRegion,currentFlagIndex);
			refreshCar();
		}
		if(currentCarRegion==0)
		{
			nxtC.gameObject.SetActive(true);
			prevC.gameObject.SetActive(false);
		}
		else
		{
			nxtC.gameObject.SetActive(true);
			prevC.gameObject.SetActive(true);
		}
	}
}
