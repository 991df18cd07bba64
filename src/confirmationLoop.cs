/*
 * A yes/no dialog shared by three actions, chosen by Type: reset, funds and upgrade. On the first
 * Update after it opens, it shows the prompt text and button pair that match Type and the
 * language. It then sets isDone so this layout is not repeated every frame. Yes runs the action on
 * the matching screen. Both answers clear isDone and deactivate the dialog, so the layout is
 * rebuilt the next time it opens, even if Type has changed.
 */
using UnityEngine;

public class confirmationLoop : menuManager {


	public delegate void resetValues();

	
	public enum type{
		reset=0,
		apta,
		upgrade
	};
	public type Type=type.apta;
	public TouchButton yes,no;
	public TouchButton yesAr,noAr;
	public TextMesh upgradesTxtMesh;
	public TextMesh upgradesTxtMeshAr;
	public GameObject aptaText,resetText,upgradeText;
	public GameObject aptaTextAr,resetTextAr,upgradeTextAr;
	public GameObject tarkiya,tarkiyat;
	/// <summary>
	/// Guards the one-time layout in Update. Both the yes and no branches reset it.
	/// </summary>
	bool isDone=false;

	/// <summary>
	/// In English, txt goes into the English mesh and the Arabic mesh is hidden. Otherwise nothing
	/// changes unless isArabic is true. In that case number chooses the object to show: 1 shows
	/// tarkiya, and any other value shows tarkiyat. number is then written to the Arabic mesh and
	/// reformatted by SetArabic3dTextHindu.
	/// </summary>
	public void setUpgradeText(string txt,bool isArabic=false,int number=0)
	{
		if(isEnglish())
		{
			upgradesTxtMesh.text=txt.ToString();
			upgradesTxtMeshAr.gameObject.SetActive(false);
		}
		else	if(isArabic)
		{
			if(number==1)
			{
				tarkiya.gameObject.SetActive(true);
				tarkiyat.gameObject.SetActive(false);
			}
			else{
				tarkiyat.gameObject.SetActive(true);		
				tarkiya.gameObject.SetActive(false);
			}
			upgradesTxtMeshAr.gameObject.SetActive(true);
			upgradesTxtMeshAr.text=number.ToString();
			upgradesTxtMeshAr.GetComponent<SetArabic3dTextHindu>()._Start();
		}
		
	}

	

	void Update () {
		if(!isDone){
			// The three Type blocks each enable exactly one of the six prompt objects and disable
			// the other five. Adding a Type means adding its objects to every block.
			if(Type==type.reset)
			{
				if(isEnglish())
				{
					resetText.SetActive(true);
					aptaText.SetActive(false);
					upgradeText.SetActive(false);
					resetTextAr.SetActive(false);
					aptaTextAr.SetActive(false);
					upgradeTextAr.SetActive(false);
					
				}
				else{
					resetTextAr.SetActive(true);
					aptaTextAr.SetActive(false);
					upgradeTextAr.SetActive(false);
					resetText.SetActive(false);
					aptaText.SetActive(false);
					upgradeText.SetActive(false);
				}
			}
			if(Type==type.apta)
			{
				if(isEnglish())
				{
					resetText.SetActive(false);
					aptaText.SetActive(true);
					upgradeText.SetActive(false);
					resetTextAr.SetActive(false);
					aptaTextAr.SetActive(false);
					upgradeTextAr.SetActive(false);
					
				}
				else{
					resetTextAr.SetActive(false);
					aptaTextAr.SetActive(true);
					upgradeTextAr.SetActive(false);
					resetText.SetActive(false);
					aptaText.SetActive(false);
					upgradeText.SetActive(false);
				}
			}
			if(Type==type.upgrade)
			{
				if(isEnglish())
				{
					resetText.SetActive(false);
					aptaText.SetActive(false);
					upgradeText.SetActive(true);
					resetTextAr.SetActive(false);
					aptaTextAr.SetActive(false);
					upgradeTextAr.SetActive(false);
				}
				else{
					resetTextAr.SetActive(false);
					aptaTextAr.SetActive(false);
					upgradeTextAr.SetActive(true);
					resetText.SetActive(false);
					aptaText.SetActive(false);
					upgradeText.SetActive(false);
				}
			}
			if(isEnglish())
			{
				yes.gameObject.SetActive(true);			
				no.gameObject.SetActive(true);
				yesAr.gameObject.SetActive(false);
				noAr.gameObject.SetActive(false);
			}
			else{
				yes.gameObject.SetActive(false);		
				no.gameObject.SetActive(false);
				yesAr.gameObject.SetActive(true);
				noAr.gameObject.SetActive(true);
			}
			isDone=true;
		
		}
		// Each action re-links ML on the target screen before calling it. For funds, both
		// upgradesScreen and upgradesScreenAr get the link, but aptaFunds_Screen is called only on
		// upgradesScreen.
		if(yes.isReleased() || yesAr.isReleased())
		{
			Debug.Log("the type is: "+Type);
			if(Type==type.reset)
			{ 
				ML.settingsScreen.GetComponent<settingsLoop>().resetValues();
			}
			if(Type==type.apta)
			{ 
				ML.upgradesScreen.GetComponent<upgradeLoop>().setMenuLoopLink(ML);
				ML.upgradesScreenAr.GetComponent<upgradeLoop>().setMenuLoopLink(ML);
				ML.upgradesScreen.GetComponent<upgradeLoop>().aptaFunds_Screen();
			}
			if(Type==type.upgrade)
			{
				ML.levelScreen.GetComponent<levelsLoop>().setMenuLoopLink(ML);
				ML.levelScreen.GetComponent<levelsLoop>().upgrades_Screen();
				
			}
			isDone=false;
			this.gameObject.SetActive(false);
		}
		// No takes no action for any Type; it only closes the dialog.
		if(no.isReleased() || noAr.isReleased())
		{
			if(Type==type.reset)
			{ 
				
			}
			if(Type==type.apta)
			{ 
				
			}
			if(Type==type.upgrade)
			{ 
				
			}
			isDone=false;
			this.gameObject.SetActive(false);
		}
	}
}
