// Stands in for prime31's Facebook plugin for Android (FacebookAndroid). Facebook is not reached: a
// login succeeds only when a test has set `canLogIn`, and no session is valid until then (a test may
// also set `sessionValid` itself). Results go out through FacebookManager's events.
using System.Collections.Generic;

public class FacebookAndroid
{
	public static bool canLogIn;
	public static bool sessionValid;

	public static void init()
	{
	}

	public static bool isSessionValid()
	{
		return sessionValid;
	}

	public static void loginWithReadPermissions(string[] permissions)
	{
		sessionValid = canLogIn;
		FacebookManager.loginResult(canLogIn);
	}

	public static void logout()
	{
		sessionValid = false;
	}

	public static void reauthorizeWithPublishPermissions(string[] permissions, FacebookSessionDefaultAudience audience)
	{
		FacebookManager.reauthorizationResult(sessionValid);
	}

	public static void showDialog(string method, Dictionary<string, string> parameters)
	{
		FacebookManager.dialogResult(sessionValid);
	}
}
