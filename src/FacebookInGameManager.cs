/*
 * Drives a Facebook sign-in/sign-out button pair on Android through the Prime31 FacebookAndroid
 * plugin. Start initializes the plugin. Each frame, Update starts login or logout when a button is
 * tapped, then polls session validity and swaps which button is active. The loginShown flag makes
 * that swap happen only on a change of state. showLogout also asks for publish permissions
 * whenever it runs. OnEnable and OnDisable add and remove the same handlers on FacebookManager
 * events; most handlers only log, while session-opened and login-failed switch the buttons.
 */
using UnityEngine;
using Prime31;
using System.Collections.Generic;


public class FacebookInGameManager : MonoBehaviourGUI
{

	public TouchButton signin_Button;
	public TouchButton logout_Button; 
	private string userId;
	private bool canUserUseFacebookComposer;
	/// <summary>
	/// Starts true, so while no session exists Update makes no button change and the scene's
	/// starting button state stands.
	/// </summary>
	private bool loginShown=true;

	/// <summary>
	/// Logs the error when one is given; otherwise dumps the result with Prime31's object logger.
	/// </summary>
	private void completionHandler( string error, object result )
	{
		if( error != null )
			Debug.LogError( error );
		else
			Prime31.Utils.logObject( result );
	}


	void Start()
	{
		initFB();
	}
	void Update()
	{
		// A release that did not end outside the button counts as a tap. The else-if allows at
		// most one of login or logout per frame, and sign-in is checked first.
		if (signin_Button.isReleased() && !signin_Button.isReleasedOutside()) {
			login();
		}
		else if (logout_Button.isReleased() && !logout_Button.isReleasedOutside()) {
			logout();
		}
				
		// The loginShown guard makes the show methods run only on a transition, so the
		// reauthorization request in showLogout is not repeated every frame.
		if (FacebookAndroid.isSessionValid()) {
			if (loginShown)
				showLogout();
						
				}
		else {
			if (!loginShown)
				showLogin();
					}
	}

#region Custom UI

	// Login/Logout
	void initFB()
	{
		FacebookAndroid.init();
	}
	
	void login()
	{
		// Only a read permission is asked for here; publish permissions are requested later, when
		// showLogout runs after a session opens.
		var permissions = new string[] { "user_games_activity" };
		FacebookAndroid.loginWithReadPermissions( permissions );
	}
	
	void logout()
	{
		FacebookAndroid.logout();
		// The buttons swap at once instead of waiting for Update to see the invalid session.
		showLogin();
	}
	

	void ReauthPublishPermissions() {
		string[] permissions = new string[]{"publish_actions","publish_stream"};
		FacebookAndroid.reauthorizeWithPublishPermissions (permissions, FacebookSessionDefaultAudience.Friends);
	}

	void postFBMessageWithImage(){


		// The feed-dialog fields; the outcome arrives through dialogCompletedWithUrlEvent or
		// dialogFailedEvent.
		Dictionary< string, string> parameters = new Dictionary<string, string> 
		{ 
			{"link","http://game-site.example"},// Any URL
			{"name","Survival Race - Life or Power Plants"}, 
			{"picture", "http://game-images.example/wp-content/uploads/2013/01/logo-anim.gif"},
			{"caption", "Survival Race The Game now on IOS and Android"},
			
		};
		FacebookAndroid.showDialog ("stream.publish", parameters);
		
	}
#endregion
	/// <summary>
	/// Each += here is paired with a -= in OnDisable, so re-enabling does not subscribe a handler
	/// twice and a disabled component stops receiving events.
	/// </summary>
	void OnEnable()
	{
		FacebookManager.sessionOpenedEvent += sessionOpenedEvent;
		FacebookManager.loginFailedEvent += loginFailedEvent;
		FacebookManager.dialogCompletedWithUrlEvent += dialogCompletedEvent;
		FacebookManager.dialogFailedEvent += dialogFailedEvent;
		FacebookManager.graphRequestCompletedEvent += graphRequestCompletedEvent;
		FacebookManager.graphRequestFailedEvent += facebookCustomRequestFailed;
		FacebookManager.restRequestCompletedEvent += restRequestCompletedEvent;
		FacebookManager.restRequestFailedEvent += restRequestFailedEvent;
		FacebookManager.reauthorizationFailedEvent += reauthorizationFailedEvent;
		FacebookManager.reauthorizationSucceededEvent += reauthorizationSucceededEvent;

	}


	void OnDisable()
	{
		// remove all the event handlers
		FacebookManager.sessionOpenedEvent -= sessionOpenedEvent;
		FacebookManager.loginFailedEvent -= loginFailedEvent;
		FacebookManager.dialogCompletedWithUrlEvent -= dialogCompletedEvent;
		FacebookManager.dialogFailedEvent -= dialogFailedEvent;
		FacebookManager.graphRequestCompletedEvent -= graphRequestCompletedEvent;
		FacebookManager.graphRequestFailedEvent -= facebookCustomRequestFailed;
		FacebookManager.restRequestCompletedEvent -= restRequestCompletedEvent;
		FacebookManager.restRequestFailedEvent -= restRequestFailedEvent;
		FacebookManager.reauthorizationFailedEvent -= reauthorizationFailedEvent;
		FacebookManager.reauthorizationSucceededEvent -= reauthorizationSucceededEvent;

	}


	void showLogin() {
		loginShown = true;
		signin_Button.gameObject.SetActive(true);
		logout_Button.gameObject.SetActive(false);

	}

	/// <summary>
	/// Setting loginShown to false keeps Update from calling this again while the session stays
	/// valid.
	/// </summary>
	void showLogout() {
		ReauthPublishPermissions ();
		loginShown = false;
		signin_Button.gameObject.SetActive(false);
		logout_Button.gameObject.SetActive(true);

	}


#region Session Event Listeners

	/// <summary>
	/// Switches the buttons as soon as the session opens, before Update's next poll.
	/// </summary>
	void sessionOpenedEvent()
	{
		Debug.Log( "Successfully logged in to Facebook" );
		showLogout ();
	}
	
	
	void loginFailedEvent( string error )
	{
		Debug.Log( "Facebook login failed: " + error );
		// Returns to the sign-in button so the user can try again.
		showLogin ();
	}

	void dialogCompletedEvent( string url )
	{
		Debug.Log( "dialogCompletedEvent: " + url );
	}

	void dialogFailedEvent( string error )
	{
		Debug.Log( "dialogFailedEvent: " + error );
	}

	void facebokDialogCompleted()
	{
		Debug.Log( "facebokDialogCompleted" );
	}

	void dialogDidNotCompleteEvent()
	{
		Debug.Log( "facebookDialogDidntComplete" );
	}

	/// <summary>
	/// Graph and REST results are only logged; nothing here stores them.
	/// </summary>
	void graphRequestCompletedEvent( object obj )
	{
		Debug.Log( "graphRequestCompletedEvent" );
		Prime31.Utils.logObject( obj );
	}
	
	void facebookCustomRequestFailed( string error )
	{
		Debug.Log( "facebookCustomRequestFailed failed: " + error );
	}


	void restRequestCompletedEvent( object obj )
	{
		Debug.Log( "restRequestCompletedEvent" );
		Prime31.Utils.logObject( obj );
	}
	
	void restRequestFailedEvent( string error )
	{
		Debug.Log( "restRequestFailedEvent failed: " + error );
	}

	void reauthorizationSucceededEvent()
	{
		Debug.Log( "reauthorizationSucceededEvent" );
	}


	void reauthorizationFailedEvent( string error )
	{
		Debug.Log( "reauthorizationFailedEvent: " + error );
	}

#endregion

}
