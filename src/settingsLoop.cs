/*
 * Runs the settings menu. _Start fills the music and effects sliders from PlayerPrefs and seeds 50
 * when a key is missing. Update writes slider changes back to PlayerPrefs and to ML's audio
 * sources, and also handles the language, reset and credits taps. resetValues wipes PlayerPrefs
 * but keeps the language and restores the default volumes, then resets the progress file and
 * copies its funds and medalions into ML.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityArabicSupport;

public class settingsLoop : menuManager {
    public TouchButton reset, language, credits;
    public GameObject music, sfx, On;

    bool tut;
    bool once = true;

    public void _Start()
    {
        Debug.Log(PlayerPrefs.GetInt("music") + " | " + PlayerPrefs.GetInt("sfx"));
        if (PlayerPrefs.HasKey("music"))
            music.GetComponent<slider>().setPercentage(PlayerPrefs.GetInt("music"));
        else
        {
            music.GetComponent<slider>().setPercentage(50);
            PlayerPrefs.SetInt("music", 50);
        }
        if (PlayerPrefs.HasKey("sfx"))
            sfx.GetComponent<slider>().setPercentage(PlayerPrefs.GetInt("sfx"));
        else
        {
            sfx.GetComponent<slider>().setPercentage(50);
            PlayerPrefs.SetInt("sfx", 50);
        }

        refreshValues();

        WSFlurryBinding.Instance.logEvent ("Settings_page");
    }

    /// <summary>
    /// Rereads both sliders from PlayerPrefs and calls Save, so values seeded in _Start or
    /// resetValues are written out.
    /// </summary>
    void refreshValues()
    {
        music.GetComponent<slider>().setPercentage(PlayerPrefs.GetInt("music"));
        sfx.GetComponent<slider>().setPercentage(PlayerPrefs.GetInt("sfx"));

        int TiltValue = PlayerPrefs.GetInt("tutorial");
        Debug.Log("music: " + PlayerPrefs.GetInt("music") + ", sfx: " + PlayerPrefs.GetInt("sfx"));
        PlayerPrefs.Save();
    }

    // Update is called once per frame
    void Update() {
        if(Input.GetKeyDown(KeyCode.Escape))
        {
            ML.goBack();
            ML.buttonClick_Source.Play();
            return;
        }

        if (backButton.isReleased() || backButton.isReleasedOutside())
        {
            ML.goBack();
            ML.buttonClick_Source.Play();
        }

        if (language.isReleased() || language.isReleasedOutside())
        {
            // The current screen is captured before pop removes it from undoPool. Settings are
            // then reopened through the main menu screen after the language toggle, and only after
            // that is the old object hidden.
            toggleLanguage();
            ML.circleBG.updateBackgroundLogo();
        	
            GameObject oldScreen = ML.undoPool.getTopElement();
            ML.undoPool.pop();
            ML.mainMenuScreen.GetComponent<mainmenuLoop>().settings_Screen();
            ML.buttonClick_Source.Play();
            oldScreen.SetActive(false);

            Dictionary<string, string> articleParams = new Dictionary<string, string>();
            articleParams.Add("Language", "changed");
            WSFlurryBinding.Instance.logEvent("Settings_page", articleParams);
        }
        
        // While a slider is held, its percentage is stored and scaled by 0.01 into a volume, so 75
        // becomes 0.75.
        if (music.GetComponent<TouchButton>().isPressed())
        {
            PlayerPrefs.SetInt("music", music.GetComponent<slider>().getPercentage());
            ML.mainmusic_Source.volume = PlayerPrefs.GetInt("music") * 0.01f;
        }

        if (sfx.GetComponent<TouchButton>().isPressed())
        {
            PlayerPrefs.SetInt("sfx", sfx.GetComponent<slider>().getPercentage());
            ML.buttonClick_Source.volume = PlayerPrefs.GetInt("sfx") * 0.01f;
        }

        // Playing the click on release lets the new effects volume be heard.
        if (sfx.GetComponent<TouchButton>().isReleased() || sfx.GetComponent<TouchButton>().isReleasedOutside())
        {
            ML.buttonClick_Source.Play();
        }
        if (reset.isReleased())
        {
            // Reset only opens the confirmation screen with type reset; nothing is cleared here.
            ML.confirmationScreen.GetComponent<confirmationLoop>().Type = confirmationLoop.type.reset;
            ML.confirmationScreen.GetComponent<confirmationLoop>().setMenuLoopLink(ML);
            ML.confirmationScreen.SetActive(true);
            ML.buttonClick_Source.Play();
            
            Dictionary<string, string> articleParams = new Dictionary<string, string>();
            articleParams.Add("Reset Game", "reset");
            WSFlurryBinding.Instance.logEvent("Settings_page", articleParams);
        }
        if (credits.isReleased())
        {
            credits_Screen();
            
            Dictionary<string, string> articleParams = new Dictionary<string, string>();
            articleParams.Add("Credits page", "credits");
            WSFlurryBinding.Instance.logEvent("Settings_page", articleParams);

        }
    }

    public void resetValues()
    {
        // DeleteAll also clears the language, so it is read first and written back afterwards.
        int currentLanguage = PlayerPrefs.GetInt("language");
        PlayerPrefs.DeleteAll();
        PlayerPrefs.SetInt("music", 50);
        PlayerPrefs.SetInt("sfx", 50);
		PlayerPrefs.SetInt("tutorial", 0);
        PlayerPrefs.SetInt("TiltMessage", 0);
        PlayerPrefs.SetInt("language", currentLanguage);
        Debug.Log(ML);
		// ML may be unset if setMenuLoopLink was never called on this object, so it is looked up
		// from the object named menuLoop before its audio sources are used.
		if (ML != null)
			Debug.Log ("OK");
		else
			ML = GameObject.Find ("menuLoop").GetComponent<menuLoop> ();
        ML.mainmusic_Source.volume = PlayerPrefs.GetInt("music") * 0.01f;
        ML.buttonClick_Source.volume = PlayerPrefs.GetInt("sfx") * 0.01f;
        refreshValues();
		UserProgress up = new UserProgress ();
		// ML's funds and medalion counts are refreshed from the progress file only when the reset
		// succeeds.
		if(up.resetUserProgress())
		{
			ML.AptaFunds = (int)up.getAptaFundsFromFile();
			ML.Medalions = up.getTotalMedalion();
		}
		else
			Debug.Log("error");
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Pushes credits onto undoPool, then hides the element below it, which was the top screen
    /// before the push.
    /// </summary>
    public void credits_Screen()
    {
        ML.credits.SetActive(true);
        ML.credits.GetComponent<creditsLoop>().setMenuLoopLink(ML);
        ML.credits.GetComponent<creditsLoop>()._Start();
        ML.undoPool.push(ML.credits);
        ML.undoPool.getSecondTopElement().SetActive(false);
    }
}
