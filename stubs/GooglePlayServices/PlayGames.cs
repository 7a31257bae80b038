// Stand-in for Google Play services and Play Games: a client that connects at once, or, with
// PLAYGAMES_SIGNIN=ok|cancel, fails with a sign-in resolution whose result comes back Ok or
// Canceled; achievement unlocks and leaderboard scores are written to standard output and kept.
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.OS;

namespace Android.Gms.Common
{
	public static class GooglePlayServicesUtil
	{
		public static int IsGooglePlayServicesAvailable (Context context) => ConnectionResult.Success;

		public static Dialog GetErrorDialog (int errorCode, Activity activity, int requestCode) => new Dialog ("Google Play services error " + errorCode);
	}

	public class ConnectionResult
	{
		public const int Success = 0;
		public const int ServiceInvalid = 9;

		public bool HasResolution => true;

		/// <summary>
		/// The sign-in screen: its answer is the PLAYGAMES_SIGNIN setting, given back to the activity
		/// once the game's loop runs, as Android does when the screen closes.
		/// </summary>
		public void StartResolutionForResult (Activity activity, int requestCode)
		{
			var ok = Apis.GoogleApiClient.SignIn == "ok";
			Console.WriteLine ("Play Games: sign-in " + (ok ? "accepted" : "canceled"));
			if (ok)
				Apis.GoogleApiClient.SignIn = null;
			ActivityLauncher.Result (activity, requestCode, ok ? Result.Ok : Result.Canceled);
		}
	}
}

namespace Android.Gms.Common.Apis
{
	public class Api
	{
	}

	public class Scope
	{
		public Scope (string uri)
		{
		}
	}

	public interface IGoogleApiClientConnectionCallbacks
	{
		void OnConnected (Bundle connectionHint);
		void OnConnectionSuspended (int cause);
	}

	public interface IGoogleApiClientOnConnectionFailedListener
	{
		void OnConnectionFailed (ConnectionResult result);
	}

	public interface IGoogleApiClient
	{
		bool IsConnected { get; }
		void Connect ();
		void Disconnect ();
	}

	public class GoogleApiClientBuilder
	{
		readonly GoogleApiClient client = new GoogleApiClient ();

		public GoogleApiClientBuilder (Context context)
		{
		}

		public GoogleApiClientBuilder AddApi (Api api) => this;

		public GoogleApiClientBuilder AddScope (Scope scope) => this;

		public GoogleApiClientBuilder AddConnectionCallbacks (IGoogleApiClientConnectionCallbacks callbacks)
		{
			client.Callbacks = callbacks;
			return this;
		}

		public GoogleApiClientBuilder AddOnConnectionFailedListener (IGoogleApiClientOnConnectionFailedListener listener)
		{
			client.FailedListener = listener;
			return this;
		}

		public IGoogleApiClient Build () => client;
	}

	class GoogleApiClient : IGoogleApiClient
	{
		/// <summary>Null signs in at once; "ok" or "cancel" is the answer of the sign-in screen.</summary>
		internal static string SignIn = Environment.GetEnvironmentVariable ("PLAYGAMES_SIGNIN");

		internal IGoogleApiClientConnectionCallbacks Callbacks;
		internal IGoogleApiClientOnConnectionFailedListener FailedListener;

		public bool IsConnected { get; private set; }

		public void Connect ()
		{
			if (IsConnected)
				return;
			if (SignIn != null) {
				FailedListener?.OnConnectionFailed (new ConnectionResult ());
				return;
			}
			IsConnected = true;
			Callbacks?.OnConnected (null);
		}

		public void Disconnect ()
		{
			IsConnected = false;
		}
	}
}

namespace Android.Gms.Games
{
	using Android.Gms.Common.Apis;

	public static class GamesClass
	{
		public static readonly Api Api = new Api ();
		public static readonly AchievementsApi Achievements = new AchievementsApi ();
		public static readonly LeaderboardsApi Leaderboards = new LeaderboardsApi ();
	}

	public class AchievementsApi
	{
		/// <summary>Every unlock sent, in order.</summary>
		public List<string> Unlocked { get; } = new List<string> ();

		public void Unlock (IGoogleApiClient client, string id)
		{
			Unlocked.Add (id);
			Console.WriteLine ("Play Games: unlock achievement " + id);
		}

		public Intent GetAchievementsIntent (IGoogleApiClient client) => new Intent ("com.google.android.gms.games.SHOW_ACHIEVEMENTS");
	}

	public class LeaderboardsApi
	{
		/// <summary>Every score sent, in order.</summary>
		public List<KeyValuePair<string, long>> Submitted { get; } = new List<KeyValuePair<string, long>> ();

		public void SubmitScore (IGoogleApiClient client, string leaderboardId, long score)
		{
			Submitted.Add (new KeyValuePair<string, long> (leaderboardId, score));
			Console.WriteLine ("Play Games: submit score " + score + " to " + leaderboardId);
		}

		public Intent GetAllLeaderboardsIntent (IGoogleApiClient client) => new Intent ("com.google.android.gms.games.SHOW_LEADERBOARDS");

		public Intent GetLeaderboardIntent (IGoogleApiClient client, string leaderboardId) => new Intent ("com.google.android.gms.games.SHOW_LEADERBOARD " + leaderboardId);
	}
}
