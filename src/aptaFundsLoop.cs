/*
 * Drives a purchase screen. _Start shows the loading overlay, hides the product buttons and
 * refreshes the funds text. Update then checks the product buttons, the Escape key and the back
 * button each frame. When the app pauses or resumes while the overlay reports done, _Start runs
 * again.
 */
using UnityEngine;


public class aptaFundsLoop : menuManager {

	public GameObject[] buttons;
	private bool canMakePayments;

	private bool displayed=false;
	public UserProgress up= new UserProgress();


	// Use this for initialization
	public void _Start () {	
		ML.UnityLoading.gameObject.SetActive(true);
		// English gets a readable message with false as the first argument. Other languages pass
		// true, a numeric argument and an empty message.
		if(isEnglish())
		{
			ML.UnityLoading.GetComponent<unityLoadingLoop>()._Start(false,0,"connecting to Store...",unityLoadingLoop.stat.connecting);
		}
		else{
			ML.UnityLoading.GetComponent<unityLoadingLoop>()._Start(true,4,"",unityLoadingLoop.stat.connecting);
		}
		hideProducts();
		displayed=false;
		string[] productIdentifiers = new string[]{
			"inapTest300k", 	
			"com.ZallaRix.AAA.inapTest.1000k", 	
			"com.ZallaRix.AAA.inapTest.3000k",	
			"com.ZallaRix.AAA.inapTest.6000k",	
			"com.ZallaRix.AAA.inapTest.12000k",	
			"com.ZallaRix.AAA.inapTest.16000k",
		};	
		canMakePayments=false;
		refreshAptaText();
	}

	void Update()
	{
		foreach(GameObject btn in buttons)
		{
			// A release inside or outside a button both count. The overlay is shown only while
			// canMakePayments is true, and _Start sets it to false.
			if(btn.GetComponent<TouchButton>().isReleased() || btn.GetComponent<TouchButton>().isReleasedOutside())
			{
				if(canMakePayments)
				{
					ML.UnityLoading.gameObject.SetActive(true);
					if(isEnglish())
					{
						ML.UnityLoading.GetComponent<unityLoadingLoop>()._Start(false,0,"Purchasing Apta Funds",unityLoadingLoop.stat.purchasing);
					}
					else{
						ML.UnityLoading.GetComponent<unityLoadingLoop>()._Start(true,12,"",unityLoadingLoop.stat.purchasing);
					}
				
				}
			}
		}


		// Escape returns early, so a back-button release in the same frame is not handled a second
		// time.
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
	}








	void hideProducts()
	{
		foreach(GameObject a in buttons)
		{
			a.SetActive(false);
		}
	}

	void showProducts()
	{
		foreach(GameObject a in buttons)
		{
			a.SetActive(true);
		}
	}




	/// <summary>
	/// Unity sends OnApplicationPause on both pause and resume. _Start runs only when the overlay
	/// state is done.
	/// </summary>
	void OnApplicationPause(){
		if(ML.UnityLoading.GetComponent<unityLoadingLoop>().getStats() == unityLoadingLoop.stat.done){
			_Start();
		}
	}
	

}
