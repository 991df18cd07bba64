/*
 * Serves as the base component for menu screens. It holds a screen's back button, funds and
 * medallion texts, and upgrade badge objects, and it holds a link to the menuLoop that owns
 * navigation. menuLoop calls setMenuLoopLink before it refreshes a screen, because refreshAptaText
 * reads funds and medallions through that link. toggleLanguage flips the stored language and
 * mirrors the footer image.
 */
using UnityEngine;

public class menuManager : MonoBehaviour
{
	public TouchButton backButton;
    public TextMesh apta;
    public TextMesh medalions;
    public GameObject upgradesNumberBg;
    public GameObject upgradesNumber;
    public GameObject upgradesNumberAr;
    /// <summary>
    /// Stays null until setMenuLoopLink is called. refreshAptaText dereferences it when a text is
    /// assigned.
    /// </summary>
    protected menuLoop ML;


	/// <summary>
	/// Either text may be left unassigned, and that part is skipped. The Arabic component reruns
	/// only when the language is not English and the component is present.
	/// </summary>
	public void refreshAptaText()
    {
        if (apta != null)
        {
            apta.text = ML.AptaFunds.ToString();

            if (!isEnglish() && apta.GetComponent<SetArabic3dTextHindu>() != null )
                apta.GetComponent<SetArabic3dTextHindu>()._Start();
        }

        if (medalions != null)
        {
            medalions.text = ML.Medalions.ToString();

            if (!isEnglish() && medalions.GetComponent<SetArabic3dTextHindu>() != null)
                medalions.GetComponent<SetArabic3dTextHindu>()._Start();
        }
    }

	public void setMenuLoopLink(menuLoop ml)
    {
        ML = ml;
	}

	public menuLoop getML()
    {
		return ML;
	}

    public bool isEnglish()
    {

        if (PlayerPrefs.GetInt("language") == 0)
            return true;
        else
            return false;

    }

    /// <summary>
    /// Ends with the footer at y = 180 for language 1 and y = 0 for English: 0 plus a 180 rotation
    /// gives 180, and 180 plus 180 gives 360.
    /// </summary>
    public void toggleLanguage()
    {

        if (isEnglish())
        {
            PlayerPrefs.SetInt("language", 1);

            if (GameObject.Find("footer_img_all") != null)
                GameObject.Find("footer_img_all").transform.localRotation = Quaternion.Euler(0, 0, 0);
        }
        else
        {
            PlayerPrefs.SetInt("language", 0);

            if (GameObject.Find("footer_img_all") != null)
                GameObject.Find("footer_img_all").transform.localRotation = Quaternion.Euler(0, 180, 0);
        }

        if (GameObject.Find("footer_img_all") != null)
            GameObject.Find("footer_img_all").transform.Rotate(0, 180 ,0);

     }
}
