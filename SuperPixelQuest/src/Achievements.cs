/*
 * Keeps a local list of unlocked achievement ids and mirrors each unlock to Google Play Games when
 * the shared SuperPixelQuest.GooglePlayClient is connected. Every achievement is keyed by one
 * local id that is shared by four tables: a private map to the id the unlock call needs, plus
 * public name, description and point lookups. AwardAchievement records the id in
 * Settings.AchievementsUnlocked before any network step, so UploadDeferredAchievementData can
 * later replay the whole list. Opening the achievements screen needs a connection; without one,
 * the call only starts connecting.
 */
using System;
using System.Collections.Generic;

using Android.Gms.Common;
using Android.Gms.Games;
using Microsoft.Xna.Framework;

namespace SuperPixelQuest
{
    public class Achievements
    {
        /// <summary>
        /// Translates the local achievement id into the id passed to the Play Games unlock call; an
        /// id missing here makes AwardAchievement throw KeyNotFoundException while connected.
        /// </summary>
        private static readonly Dictionary<string, string> AchievementMap = new Dictionary<string, string> {
            { "4f663cfd563d8a74c600006d", "YOUR_PLAY_GAMES_ID_AA" },
            { "4f663b2e563d8a756900000d", "YOUR_PLAY_GAMES_ID_AQ" },
            { "4f663b45563d8a7569000012", "YOUR_PLAY_GAMES_ID_Ag" },
            { "4f663b9a563d8a7569000026", "YOUR_PLAY_GAMES_ID_Aw" },
            { "4f663cc2563d8a74c6000062", "YOUR_PLAY_GAMES_ID_BA" },
            { "4f663c37563d8a74d400004c", "YOUR_PLAY_GAMES_ID_BQ" },
            { "5070ab42563d8a77bc006dc9", "YOUR_PLAY_GAMES_ID_Bg" },
            { "5070ab6a563d8a77bc006dcd", "YOUR_PLAY_GAMES_ID_Bw" },
            { "5070ab8c563d8a77bc006dd4", "YOUR_PLAY_GAMES_ID_CA" },
            { "5070ab9d563d8a77bc006dd6", "YOUR_PLAY_GAMES_ID_CQ" },
            { "5070abb6563d8a05c500283c", "YOUR_PLAY_GAMES_ID_Cg" }
        };
        public static readonly Dictionary<string, string> AchievementNames = new Dictionary<string, string> {
            { "4f663cfd563d8a74c600006d", "One is a small number" },
            { "4f663b2e563d8a756900000d", "Paint the Sky Red" },
            { "4f663b45563d8a7569000012", "Green with Envy" },
            { "4f663b9a563d8a7569000026", "Don't be Blue" },
            { "4f663cc2563d8a74c6000062", "Get your money's worth" },
            { "4f663c37563d8a74d400004c", "Impossible" },
            { "5070ab42563d8a77bc006dc9", "Paint the Sky Redder" },
            { "5070ab6a563d8a77bc006dcd", "Greener with Envy" },
            { "5070ab8c563d8a77bc006dd4", "It's okay to be Blue" },
            { "5070ab9d563d8a77bc006dd6", "Really Impossible" },
            { "5070abb6563d8a05c500283c", "Device Destroyer" }
        };
        public static readonly Dictionary<string, string> AchievementDescriptions = new Dictionary<string, string> {
            { "4f663cfd563d8a74c600006d", "You beat 1 level! Only 49 more to go!" },
            { "4f663b2e563d8a756900000d", "With blood sweat and tears, you completed Red World" },
            { "4f663b45563d8a7569000012", "Is what your friends are, you beat Green World" },
            { "4f663b9a563d8a7569000026", "You died a lot, completing Blue World was worth it" },
            { "4f663cc2563d8a74c6000062", "You died 1000 times, that's a lot" },
            { "4f663c37563d8a74d400004c", "I wasn't sure beating Alpha World was possible!" },
            { "5070ab42563d8a77bc006dc9", "With your sanity, you beat Red World without dying" },
            { "5070ab6a563d8a77bc006dcd", "But also worried, you beat Green World deathless" },
            { "5070ab8c563d8a77bc006dd4", "If you're not, you might have a problem." },
            { "5070ab9d563d8a77bc006dd6", "No really, you're in untested territory" },
            { "5070abb6563d8a05c500283c", "I fear for the safety of your device" }
        };
        /// <summary>
        /// Point values are stored as strings, e.g. "100", so a caller that needs a number must
        /// parse them.
        /// </summary>
        public static readonly Dictionary<string, string> AchievementPoints = new Dictionary<string, string> {
            { "4f663cfd563d8a74c600006d", "5" },
            { "4f663b2e563d8a756900000d", "20" },
            { "4f663b45563d8a7569000012", "30" },
            { "4f663b9a563d8a7569000026", "40" },
            { "4f663cc2563d8a74c6000062", "5" },
            { "4f663c37563d8a74d400004c", "100" },
            { "5070ab42563d8a77bc006dc9", "25" },
            { "5070ab6a563d8a77bc006dcd", "35" },
            { "5070ab8c563d8a77bc006dd4", "45" },
            { "5070ab9d563d8a77bc006dd6", "100" },
            { "5070abb6563d8a05c500283c", "10" }
        };
        /// <summary>
        /// The unlock is recorded locally first and sent remotely only if connected, so an award
        /// made offline stays in the list for a later replay.
        /// </summary>
        public static void AwardAchievement(string achievement)
        {
            // Adding only when absent keeps the list free of duplicates, so awarding the same id
            // twice stores it once, while the remote unlock is still sent on each call made while
            // connected.
            if( !Settings.AchievementsUnlocked.Contains( achievement ) ) { Settings.AchievementsUnlocked.Add( achievement ); }
            if (SuperPixelQuest.GooglePlayClient.IsConnected) {
                GamesClass.Achievements.Unlock(SuperPixelQuest.GooglePlayClient, AchievementMap[achievement]);
            }
        }
        public static void UploadDeferredAchievementData()
        {
            // The flag is cleared before the replay; AwardAchievement itself skips the remote
            // unlock when there is no connection.
            Settings.UploadAchievementsLater = false;
            // Each key is already in the list, so AwardAchievement's Contains check skips its Add
            // and the list is not modified during this foreach, which would otherwise throw
            // InvalidOperationException.
            foreach( String key in Settings.AchievementsUnlocked ) {
                AwardAchievement( key );
            }
        }
        public static void ClearAchievements()
        {
            // Replaces the list with a fresh empty one; unlocks already sent to Play Games are not
            // touched here.
            Settings.AchievementsUnlocked = new List<string>();
        }
        public static void ShowAchievements()
        {
            if (SuperPixelQuest.GooglePlayClient.IsConnected) {
                // Launches the Play Games achievements screen through the game's Android activity
                // with request code 0.
                Game.Activity.StartActivityForResult(GamesClass.Achievements.GetAchievementsIntent(SuperPixelQuest.GooglePlayClient), 0);
            }
            else {
                // This only starts a connection; the screen is not opened by this call, so the
                // user has to ask again once connected.
                SuperPixelQuest.GooglePlayClient.Connect();
            }
        }
    }
}
