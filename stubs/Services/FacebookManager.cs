// Stands in for prime31's FacebookManager: the events through which the Facebook plugin reports.
using System;

/// <summary>
/// The events fire only when this stub's FacebookAndroid calls the result methods below, and each
/// failure passes a fixed message.
/// </summary>
public class FacebookManager
{
	public static event Action sessionOpenedEvent;
	public static event Action<string> loginFailedEvent;
	public static event Action<string> dialogCompletedWithUrlEvent;
	public static event Action<string> dialogFailedEvent;
	public static event Action<object> graphRequestCompletedEvent;
	public static event Action<string> graphRequestFailedEvent;
	public static event Action<object> restRequestCompletedEvent;
	public static event Action<string> restRequestFailedEvent;
	public static event Action<string> reauthorizationFailedEvent;
	public static event Action reauthorizationSucceededEvent;

	internal static void loginResult(bool ok)
	{
		if (ok && sessionOpenedEvent != null)
			sessionOpenedEvent();
		else if (!ok && loginFailedEvent != null)
			loginFailedEvent("No Facebook account");
	}

	internal static void reauthorizationResult(bool ok)
	{
		if (ok && reauthorizationSucceededEvent != null)
			reauthorizationSucceededEvent();
		else if (!ok && reauthorizationFailedEvent != null)
			reauthorizationFailedEvent("No session");
	}

	/// <summary>
	/// The completed dialog always reports the same fixed URL, where the real plugin passes on the
	/// URL that the dialog returned.
	/// </summary>
	internal static void dialogResult(bool ok)
	{
		if (ok && dialogCompletedWithUrlEvent != null)
			dialogCompletedWithUrlEvent("fbconnect://success");
		else if (!ok && dialogFailedEvent != null)
			dialogFailedEvent("No session");
	}
}
