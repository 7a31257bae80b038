// Example of the Talvivik binding: a listener, an ad fetched and shown, an analytics event, and the
// annotation package's enum constants.
using System;
using Com.Talvivik.Android;
using Com.Talvivik.Org.Codehaus.Jackson.Annotate;

/// <summary>
/// Derives from Java.Lang.Object so an instance can be handed to the Java SDK as its listener. Only
/// closing, receiving and failing to receive an ad print anything; the other callbacks do nothing.
/// </summary>
class Listener : Java.Lang.Object, ITalvivikAdListener
{
	public void OnAdClicked (string space) { }
	public void OnAdClosed (string space) => Console.WriteLine ("listener: ad closed in " + space);
	public void OnAdOpened (string space) { }
	public void OnApplicationExit (string space) { }
	public void OnRenderFailed (string space) { }
	public void OnRendered (string space) { }
	public void OnVideoCompleted (string space) { }
	/// <summary>
	/// Answers true for every space and ad type, so no ad is refused.
	/// </summary>
	public bool ShouldDisplayAd (string space, TalvivikAdType type) => true;
	public void SpaceDidFailToReceiveAd (string space) => Console.WriteLine ("listener: no ad for " + space);
	public void SpaceDidReceiveAd (string space) => Console.WriteLine ("listener: ad received for " + space);
}

static class Program
{
	static void Main ()
	{
		TalvivikAds.SetAdListener (new Listener ());
		// The same space name is used to fetch, check and display, so all three calls refer to one
		// ad space.
		TalvivikAds.FetchAd (null, "Death Ad", null, TalvivikAdSize.Fullscreen);
		Console.WriteLine ("ready: " + TalvivikAds.IsAdReady ("Death Ad"));
		TalvivikAds.DisplayAd (null, "Death Ad", null);
		TalvivikAgent.LogEvent ("Example_Run");
		// Values () gives every constant of the Java enum; each is turned into its string for
		// printing.
		Console.WriteLine ("visibility: " + string.Join (", ", Array.ConvertAll (JsonAutoDetectVisibility.Values (), v => v.ToString ())));
		Console.WriteLine ("ValueOf(\"NONE\") is None: " + (JsonAutoDetectVisibility.ValueOf ("NONE") == JsonAutoDetectVisibility.None));
	}
}
