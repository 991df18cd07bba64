using UnityEngine;


public class gametest : MonoBehaviour {
	  void Start() {
	    // Authenticate and register a ProcessAuthentication callback
	    // This call needs to be made before we can proceed to other calls in the Social API
	    Social.localUser.Authenticate (ProcessAuthentication);
	  }

	/// <summary>
	/// The achievements UI opens only after authentication succeeds. Failure just logs.
	/// </summary>
	void ProcessAuthentication (bool success) {
    if (success) {
      Debug.Log ("Authentication successful");
      string userInfo = "Username: " + Social.localUser.userName +
        "\nUser ID: " + Social.localUser.id +
        "\nIsUnderage: " + Social.localUser.underage;
      Debug.Log (userInfo);

		Social.ShowAchievementsUI();

    }
    else
      Debug.Log ("Authentication failed");
  }
	
}
