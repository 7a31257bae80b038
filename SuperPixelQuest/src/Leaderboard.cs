/*
 * Submits death counts, trial times and level totals to Google Play Games leaderboards, and opens
 * the leaderboard screens. Scores are read from Settings (Completed, LevelDeaths, TrialsTime,
 * CompletedLevels) and sent only while SuperPixelQuest.GooglePlayClient is connected; each upload
 * method checks this itself and submits nothing otherwise. Local board names such as
 * "trial_3_time" or "world_r_deaths" are built from world and level keys and resolved through
 * LeaderboardMap, so a name with no entry throws KeyNotFoundException. UploadDeferredScoreData
 * rebuilds every score from saved settings by calling the other upload methods in turn.
 */
using System;
using System.Collections.Generic;

using Android.Gms.Common;
using Android.Gms.Games;
using Microsoft.Xna.Framework;

namespace SuperPixelQuest
{
    public class Leaderboard
    {
        /// <summary>
        /// Keys follow "world_&lt;w&gt;_deaths" with a lowercase w,
        /// "trial_&lt;n&gt;_&lt;deaths|time|combined&gt;" for n from 0 to 14, "overall_deaths" and
        /// "hslid"; the methods build these names by concatenation, so the patterns must match
        /// exactly.
        /// </summary>
        private static readonly Dictionary<string, string> LeaderboardMap = new Dictionary<string, string> {
            { "world_r_deaths","YOUR_PLAY_GAMES_ID_Cw" },
            { "world_g_deaths","YOUR_PLAY_GAMES_ID_DA" },
            { "world_b_deaths","YOUR_PLAY_GAMES_ID_DQ" },
            { "world_0_deaths","YOUR_PLAY_GAMES_ID_EA" },
            { "overall_deaths","YOUR_PLAY_GAMES_ID_Dw" },
            { "trial_0_deaths", "YOUR_PLAY_GAMES_ID_EQ" },
            { "trial_0_time", "YOUR_PLAY_GAMES_ID_Bg" },
            { "trial_0_combined", "YOUR_PLAY_GAMES_ID_Eg" },
            { "trial_1_deaths", "YOUR_PLAY_GAMES_ID_Ew" },
            { "trial_1_time", "YOUR_PLAY_GAMES_ID_FA" },
            { "trial_1_combined", "YOUR_PLAY_GAMES_ID_FQ" },
            { "trial_2_deaths", "YOUR_PLAY_GAMES_ID_Fg" },
            { "trial_2_time", "YOUR_PLAY_GAMES_ID_Fw" },
            { "trial_2_combined", "YOUR_PLAY_GAMES_ID_GA" },
            { "trial_3_deaths", "YOUR_PLAY_GAMES_ID_GQ" },
            { "trial_3_time", "YOUR_PLAY_GAMES_ID_Gg" },
            { "trial_3_combined", "YOUR_PLAY_GAMES_ID_Gw" },
            { "trial_4_deaths", "YOUR_PLAY_GAMES_ID_HA" },
            { "trial_4_time", "YOUR_PLAY_GAMES_ID_HQ" },
            { "trial_4_combined", "YOUR_PLAY_GAMES_ID_Hg" },
            { "trial_5_deaths", "YOUR_PLAY_GAMES_ID_Hw" },
            { "trial_5_time", "YOUR_PLAY_GAMES_ID_IA" },
            { "trial_5_combined", "YOUR_PLAY_GAMES_ID_IQ" },
            { "trial_6_deaths", "YOUR_PLAY_GAMES_ID_Ig" },
            { "trial_6_time", "YOUR_PLAY_GAMES_ID_Iw" },
            { "trial_6_combined", "YOUR_PLAY_GAMES_ID_JA" },
            { "trial_7_deaths", "YOUR_PLAY_GAMES_ID_JQ" },
            { "trial_7_time", "YOUR_PLAY_GAMES_ID_Jg" },
            { "trial_7_combined", "YOUR_PLAY_GAMES_ID_Jw" },
            { "trial_8_deaths", "YOUR_PLAY_GAMES_ID_KA" },
            { "trial_8_time", "YOUR_PLAY_GAMES_ID_KQ" },
            { "trial_8_combined", "YOUR_PLAY_GAMES_ID_Kg" },
            { "trial_9_deaths", "YOUR_PLAY_GAMES_ID_Kw" },
            { "trial_9_time", "YOUR_PLAY_GAMES_ID_LA" },
            { "trial_9_combined", "YOUR_PLAY_GAMES_ID_LQ" },
            { "trial_10_deaths", "YOUR_PLAY_GAMES_ID_Lg" },
            { "trial_10_time", "YOUR_PLAY_GAMES_ID_Lw" },
            { "trial_10_combined", "YOUR_PLAY_GAMES_ID_MA" },
            { "trial_11_deaths", "YOUR_PLAY_GAMES_ID_MQ" },
            { "trial_11_time", "YOUR_PLAY_GAMES_ID_Mg" },
            { "trial_11_combined", "YOUR_PLAY_GAMES_ID_Mw" },
            { "trial_12_deaths", "YOUR_PLAY_GAMES_ID_NA" },
            { "trial_12_time", "YOUR_PLAY_GAMES_ID_NQ" },
            { "trial_12_combined", "YOUR_PLAY_GAMES_ID_Ng" },
            { "trial_13_deaths", "YOUR_PLAY_GAMES_ID_Nw" },
            { "trial_13_time", "YOUR_PLAY_GAMES_ID_OA" },
            { "trial_13_combined", "YOUR_PLAY_GAMES_ID_OQ" },
            { "trial_14_deaths", "YOUR_PLAY_GAMES_ID_Og" },
            { "trial_14_time", "YOUR_PLAY_GAMES_ID_Ow" },
            { "trial_14_combined", "YOUR_PLAY_GAMES_ID_PA" },
            { "hslid", "YOUR_PLAY_GAMES_ID_PQ" }
        };
        /// <summary>
        /// levelName is the trial number as text, e.g. "3", which selects the three trial_3 boards.
        /// </summary>
        public static void UploadTrialScores(string levelName, int deaths, long time)
        {
            if (SuperPixelQuest.GooglePlayClient.IsConnected) {
                // Each death adds 1000 to the time: time 45000 with 3 deaths gives 48000, and zero
                // or negative deaths leave it equal to time.
                long timeWithDeaths = time;
                for( int i=0; i<deaths; i++ ) {
                    timeWithDeaths += 1000;
                }
                GamesClass.Leaderboards.SubmitScore(SuperPixelQuest.GooglePlayClient, LeaderboardMap["trial_" + levelName + "_deaths"], deaths);
                GamesClass.Leaderboards.SubmitScore(SuperPixelQuest.GooglePlayClient, LeaderboardMap["trial_" + levelName + "_time"], time);
                GamesClass.Leaderboards.SubmitScore(SuperPixelQuest.GooglePlayClient, LeaderboardMap["trial_" + levelName + "_combined"], timeWithDeaths);

            }
        }
        public static void UploadLevelsCompletedScore(int levelsCompleted)
        {
            if (SuperPixelQuest.GooglePlayClient.IsConnected) {
                // The count passed in is submitted as given to the "hslid" board.
                GamesClass.Leaderboards.SubmitScore(SuperPixelQuest.GooglePlayClient, LeaderboardMap["hslid"], levelsCompleted);
            }
        }
        public static void UploadOverallScore()
        {
            if (SuperPixelQuest.GooglePlayClient.IsConnected) {
                // Sums deaths over every completed level: R, G and B each add their ":B" level and
                // levels 0 to 14, and world "0" adds its levels 0 to 4.
                int totalDeaths = 0;
                string[] worlds = new string[]{ "R", "G", "B" };
                foreach (String worldKey in worlds) {
                    // A level counts only when its Completed entry exists and is true, and
                    // LevelDeaths is indexed only then, so each completed level must have a death
                    // entry.
                    if( Settings.Completed.ContainsKey(worldKey+":B") && Settings.Completed[worldKey+":B"] ) {
                        totalDeaths += Settings.LevelDeaths[worldKey+":B"];
                    }
                    for( int i=0; i<15; i++ ) {
                        if (Settings.Completed.ContainsKey(worldKey+":"+i) && Settings.Completed[worldKey+":"+i])
                        {
                            totalDeaths += Settings.LevelDeaths[worldKey+":"+i];
                        }
                    }
                    
                }
                // World "0" contributes keys "0:0" to "0:4" and has no ":B" level in this sum.
                for (int i = 0; i < 5; i++ ) {
                    if( Settings.Completed.ContainsKey("0:"+i) && Settings.Completed["0:"+i] ) {
                        totalDeaths += Settings.LevelDeaths["0:"+i];
                    }
                }
                GamesClass.Leaderboards.SubmitScore(SuperPixelQuest.GooglePlayClient, LeaderboardMap["overall_deaths"], totalDeaths);
            }
        }
        public static void UploadWorldCompleteScores( string worldName )
        {
            if (SuperPixelQuest.GooglePlayClient.IsConnected) {
                // World "0" reads "0:4" as its starting value and the other worlds read their "B"
                // level. That key is read without a Completed check, so it must exist in
                // LevelDeaths, and the loop skips it so it is not counted twice.
                String levelKey = worldName == "0" ? worldName + ":4" : worldName + ":B";
                int totalDeaths = Settings.LevelDeaths[levelKey];
                // For world "0" this loop also checks "0:5" to "0:14", adding only those that are
                // marked completed.
                for (int i = 0; i < 15; i++) {
                    if( worldName+":"+i != levelKey && Settings.Completed.ContainsKey(worldName+":"+i) && Settings.Completed[worldName+":"+i] ) {
                        totalDeaths += Settings.LevelDeaths[worldName+":"+i];
                    }
                }
                // ToLower turns "R" into "world_r_deaths"; for example, R:B with 2 deaths and a
                // completed R:0 with 5 deaths submit 7.
                GamesClass.Leaderboards.SubmitScore(SuperPixelQuest.GooglePlayClient, LeaderboardMap["world_" + worldName.ToLower() + "_deaths"], totalDeaths);
            }
        }
        public static void ShowAllLeaderboards()
        {
            if( SuperPixelQuest.GooglePlayClient.IsConnected ) {
                Game.Activity.StartActivityForResult(GamesClass.Leaderboards.GetAllLeaderboardsIntent(SuperPixelQuest.GooglePlayClient), 0);
            }
            else {
                // Connecting does not open the screen, so the user has to request it again.
                SuperPixelQuest.GooglePlayClient.Connect();
            }
        }
        public static void ShowLeaderboard( string leaderboardName )
        {
            if( SuperPixelQuest.GooglePlayClient.IsConnected ) {
                // leaderboardName must be a LeaderboardMap key such as "trial_3_time", or the
                // lookup throws.
                Game.Activity.StartActivityForResult( GamesClass.Leaderboards.GetLeaderboardIntent( SuperPixelQuest.GooglePlayClient, LeaderboardMap[leaderboardName] ), 0);
            }
            else {
                SuperPixelQuest.GooglePlayClient.Connect();
            }
        }
        public static void UploadDeferredScoreData()
        {
            
            // There is no connection check here; each called method checks on its own, so while
            // disconnected this call submits nothing.
            UploadLevelsCompletedScore( Settings.CompletedLevels );
            UploadOverallScore();
            foreach (String worldName in new string[]{ "R", "G", "B", "0" })
            {
                // World scores are sent only for worlds whose last level (":B", or "0:4" for world
                // "0") is marked completed.
                String lastLevel = String.Format(worldName == "0" ? "{0}:4" : "{0}:B", worldName);
                if ( Settings.Completed.ContainsKey( lastLevel ) && Settings.Completed[lastLevel])
                {
                    UploadWorldCompleteScores( worldName );
                }
            }
            // Each TrialsTime key ("TRIALS:3") is also its LevelDeaths key, which Reset Game clears,
            // so only trials with a death count are sent; the trial's own name follows the
            // 7-character "TRIALS:" prefix, as in AddScore.
            foreach( String levelKey in Settings.TrialsTime.Keys ) {
                if( !Settings.LevelDeaths.ContainsKey( levelKey ) ) continue;
                // A key shorter than 7 characters makes Substring throw, and a trial name outside
                // 0 to 14 has no board, so the map lookup throws.
                UploadTrialScores( levelKey.Substring(7), Settings.LevelDeaths[levelKey], Settings.TrialsTime[levelKey]);
            }
        }
    }

}
