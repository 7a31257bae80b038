/*
 * Hosts the game on Android and links it to Google Play Games sign-in and a TalvivikAgent session.
 * OnCreate runs the SuperPixelQuest game, shows its View, checks Play services, and stores a
 * GoogleApiClient and an AdHelper in static fields of SuperPixelQuest. The lifecycle methods share
 * Engine and Settings state. OnPause pauses the engine and saves. OnResume offers a pause screen,
 * connects, and flushes deferred uploads. OnStop waits for the save before it disconnects. A
 * failed connection that has a resolution launches sign-in, and the outcome comes back to
 * OnActivityResult under request code 9001.
 */
using System;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

using Microsoft.Xna.Framework;

using Android.Gms.Games;
using Android.Gms.Common.Apis;
using Android.Gms.Common;

using Com.Talvivik.Android;

using Flat;
using Flat.Screens;
using Flat.Input;

namespace SuperPixelQuest
{
    /// <summary>
    /// The activity declares that it handles orientation and keyboard changes itself, so Android
    /// does not recreate it, or the running game, when they change.
    /// </summary>
    [Activity(Label = "Bitless"
        , MainLauncher = true
        , Icon = "@drawable/icon"
        , Theme = "@style/Theme.Splash"
        , AlwaysRetainTaskState = true
        , LaunchMode = Android.Content.PM.LaunchMode.SingleTask
        , ScreenOrientation = ScreenOrientation.Landscape
        , ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.KeyboardHidden | ConfigChanges.Keyboard)]
    public class Activity : AndroidGameActivity
        , IGoogleApiClientConnectionCallbacks
        , IGoogleApiClientOnConnectionFailedListener
    {
        /// <summary>
        /// Set while the sign-in resolution is pending. OnResume skips Connect while it is true,
        /// and OnActivityResult clears it.
        /// </summary>
        private bool awaitingSignInResult = false; 
        /// <summary>
        /// Set only when the user cancels sign-in. After that, OnResume never reconnects for the
        /// life of this activity instance.
        /// </summary>
        private bool signInCanceled = false;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            var g = new SuperPixelQuest();
            g.Run();
            SetContentView((View)g.Services.GetService(typeof(View)));

            // Success and ServiceInvalid show nothing, and any other status shows the error
            // dialog. The client below is built in every case.
            var status = GooglePlayServicesUtil.IsGooglePlayServicesAvailable(this);
            switch (status)
            {
                case ConnectionResult.Success:

                    break;

                case ConnectionResult.ServiceInvalid:

                    break;

                default:
                    GooglePlayServicesUtil.GetErrorDialog(status, Game.Activity, 0).Show();
                    break;
            }

            SuperPixelQuest.GooglePlayClient = new GoogleApiClientBuilder(this)
                .AddApi(GamesClass.Api)
                .AddScope(new Scope("https://www.googleapis.com/auth/games"))
                .AddConnectionCallbacks(this)
                .AddOnConnectionFailedListener(this)
                .Build();

            SuperPixelQuest.AdHelper = new AdHelper();
        }

        protected override void OnResume()
        {
            var pauseEnabled = false;
            var pauseShowing = false;
            var deathShowing = false;

            var screens = Engine.Screens.GetScreens();

            // Each screen is classified by the first type it matches. A Stage means gameplay is
            // under way, and a pause, level-complete or death-ad screen means an overlay already
            // covers it.
            foreach (var item in screens)
            {
                if (item is Stage)
                    pauseEnabled = true;
                else if (item is PauseScreen || item is LevelCompleteScreen)
                    pauseShowing = true;
                else if (item is DeathAdScreen)
                    deathShowing = true;
            }

            // A pause screen is added only over active gameplay with no overlay. Accepting it
            // clears the Engine.Paused flag that OnPause set.
            if (pauseEnabled && !pauseShowing && !deathShowing)
            {
                var pauseScreen = new PauseScreen();
                pauseScreen.Accepted += (x, y) =>
                {
                    Engine.Paused = false;
                };

                Engine.Screens.AddScreen(pauseScreen);
            }

            // Settings must be loaded before DisableGooglePlay and the deferred-upload flags below
            // are read.
            if (!Settings.IsLoaded)
            {
                Settings.Load();
            }

            if (!awaitingSignInResult && !Settings.DisableGooglePlay && !signInCanceled)
            {
                SuperPixelQuest.GooglePlayClient.Connect();
            }

            // Deferred scores and achievements are retried on every resume for as long as their
            // settings flags stay set.
            if (Settings.UploadLaterScore)
            {
                Leaderboard.UploadDeferredScoreData();
            }

            if (Settings.UploadAchievementsLater)
            {
                Achievements.UploadDeferredAchievementData();
            }

            base.OnResume();
        }

        protected override void OnPause()
        {
            // The engine is paused before the save begins, so the game state does not change while
            // it is written.
            Engine.Paused = true;
            Settings.Save();
            base.OnPause();
        }

        protected override void OnStop ()
        {
            TalvivikAgent.OnEndSession(Game.Activity);

            while (Settings.Saving);

            // This line is reached only once the loop above sees Settings.Saving as false, so any
            // save still running from OnPause finishes before the client disconnects.
            SuperPixelQuest.GooglePlayClient.Disconnect();

 	        base.OnStop ();
        }

        protected override void OnStart ()
        {
            TalvivikAgent.SetCaptureUncaughtExceptions(true);
            TalvivikAgent.OnStartSession(Game.Activity, "YOUR_TALVIVIK_API_KEY");

 	        base.OnStart ();
        }

        #region Google Stuff

        public void OnConnected(Bundle bundle)
        {
            System.Console.WriteLine("Connected!");
        }

        public void OnConnectionSuspended(int code)
        {
            
        }

        public void OnConnectionFailed(ConnectionResult result)
        {
            System.Console.WriteLine("Not connected!");

            if (result.HasResolution)
            {
                awaitingSignInResult = true;
                // The request code 9001 must match the check in OnActivityResult. Failures without
                // a resolution are only logged.
                result.StartResolutionForResult(Game.Activity, 9001);
            }
        }

        protected override void OnActivityResult(int requestCode, Result responseCode, Intent intent)
        {
            if (requestCode == 9001)
            {
                if (responseCode == Result.Ok)
                {
                    SuperPixelQuest.GooglePlayClient.Connect();
                }
                else if (responseCode == Result.Canceled)
                {
                    Settings.DisableGooglePlay = true;
                    signInCanceled = true;
                }

                // Any result code clears the pending flag, but only Ok reconnects and only
                // Canceled turns Google Play off in Settings.
                awaitingSignInResult = false;
            }

            base.OnActivityResult(requestCode, responseCode, intent);
        }

        #endregion
	}
}
