// Stands in for the Flurry analytics binding (WSFlurryBinding): events are dropped.
using System.Collections.Generic;

public class WSFlurryBinding
{
	public static readonly WSFlurryBinding Instance = new WSFlurryBinding();

	public void logEvent(string eventName, bool timed = false)
	{
	}

	public void logEvent(string eventName, Dictionary<string, string> parameters, bool timed = false)
	{
	}

	public void EndSession()
	{
	}
}
