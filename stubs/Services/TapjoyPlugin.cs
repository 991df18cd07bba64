// Stands in for the Tapjoy offer-wall plugin (TapjoyPlugin). No offer wall is reached: connecting
// succeeds, the points balance is `points` (0 unless a test sets it), and results go back as the
// plugin sends them, by SendMessage to the GameObject named in SetCallbackHandler.
using UnityEngine;

public class TapjoyPlugin
{
	public static int points;
	static string handler;

	static void Send(string method, string message)
	{
		GameObject go = handler == null ? null : GameObject.Find(handler);
		if (go != null)
			go.SendMessage(method, message, SendMessageOptions.DontRequireReceiver);
	}

	public static void SetCallbackHandler(string name)
	{
		handler = name;
	}

	public static void EnableLogging(bool enable)
	{
	}

	public static void RequestTapjoyConnect(string appId, string secretKey)
	{
		Send("TapjoyConnectSuccess", "");
	}

	public static void GetTapPoints()
	{
		Send("TapPointsLoaded", points.ToString());
	}

	public static int QueryTapPoints()
	{
		return points;
	}

	public static void SpendTapPoints(int amount)
	{
		if (amount > points) {
			Send("TapPointsSpendError", "Balance too low");
			return;
		}
		points -= amount;
		Send("TapPointsSpent", points.ToString());
	}

	public static void ShowOffers()
	{
	}

	public static void ShowDefaultEarnedCurrencyAlert()
	{
	}

	public static void ShowFullScreenAd()
	{
	}

	public static void ShowDailyRewardAd()
	{
	}

	public static void ShowDisplayAd()
	{
	}
}
