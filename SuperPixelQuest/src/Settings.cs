/*
 * Stores the player's progress and preferences as a set of small binary files in isolated storage,
 * and offers helpers that read and change that progress. Load must run first. It opens the
 * per-application store into _storage and resets the session-only flags. It then either applies
 * first-run defaults or reads the "data" file field by field, reading newer fields only when the
 * stored save version allows, and fills the per-level collections from their own files. Save
 * writes every file back in the current format, so Load and Save must agree on field order.
 * SetLevelCompleted also reports events through TalvivikAgent and Leaderboard.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.IsolatedStorage;
using System.Linq;
using Flat;
using Com.Talvivik.Android;

namespace SuperPixelQuest
{
    public static class Settings
    {
        internal static string Platform = "PC";
        internal static bool IsLoaded;
        /// <summary>
        /// Highest value CompletedLevels may keep when an old save is migrated in Load.
        /// </summary>
        internal const int MaxLevels = 50;
        internal static bool KeyboardActivated;
        /// <summary>
        /// Assigned only by Load and then reused by Save, so Save depends on Load having run first.
        /// </summary>
        private static IsolatedStorageFile _storage;
        /// <summary>
        /// Written to the "version" file by every Save. Load compares the stored value against
        /// thresholds such as 5.1f through 5.7f to decide which trailing fields of "data" exist.
        /// </summary>
        private const float CurrentSaveVersion = 5.7f;
        /// <summary>
        /// True while Save is writing files, and set back to false after the last file is written.
        /// </summary>
        internal static bool Saving { get; set; }

        #region -- Stuff that I need to save/load --
        /// <summary>
        /// Holds the version read from the "version" file, or CurrentSaveVersion on first run. It
        /// is not updated by the Save call made during migration, so the checks later in Load still
        /// see the old number.
        /// </summary>
        private static float Version { get; set; }
        internal static bool IsMusicMuted { get; set; }
        internal static bool AreEffectsMuted { get; set; }
        internal static int TotalDeaths { get; set; }
        internal static DateTime LastAdShown { get; set; }
        internal static int DisableAdsCount { get; set; }
        internal static int CompletedLevels { get; set; }
        internal static float Speed { get; set; }
        internal static string ClientId { get; set; }
        internal static string UserName { get; set; }
        internal static bool WorldRComplete { get; set; }
        internal static int WorldRCompletedLevels { get; set; }
        internal static bool WorldGComplete { get; set; }
        internal static int WorldGCompletedLevels { get; set; }
        internal static bool WorldBComplete { get; set; }
        internal static int WorldBCompletedLevels { get; set; }
        internal static bool WorldAComplete { get; set; }
        internal static bool IsTrialMode { get; set; }
        internal static bool BadConnection { get; set; }
        internal static int AppLaunches { get; set; }
        internal static bool RateLater { get; set; }
        internal static bool SkippedLevelPrompt { get; set; }
        internal static bool DisableAdsPrompt { get; set; }
        internal static bool TrialsIntroPrompt { get; set; }
        internal static bool UploadLaterScore { get; set; }
        internal static bool UploadAchievementsLater { get; set; }
        internal static bool UploadTelemetryLater { get; set; }
        internal static bool AchievementPending { get; set; }
        internal static bool GameReset { get; set; }
        internal static bool DisableTapToStart { get; set; }
        internal static bool DisableGooglePlay { get; set; }
        internal static Dictionary<string, int> LevelDeaths { get; set; }
        internal static Dictionary<string, bool> Completed { get; set; }
        internal static Dictionary<string, int> TrialsCompleted { get; set; }
        internal static Dictionary<string, long> TrialsTime { get; set; }
        internal static Dictionary<string, DateTime> TrialsTimers { get; set; }
        internal static Dictionary<string, TrialChallenge> TrialsChallenges { get; set; }
        internal static SessionData SessionData { get; set; }
        internal static List<SessionData> OldSessionData { get; set; }
        internal static List<string> LevelsPlayedThisSession { get; set; }
        internal static List<string> AchievementsUnlocked { get; set; }
        internal static long LeaderboardId { get; set; }

        #endregion

        /// <summary>
        /// Rebuilds all settings from isolated storage. The presence of the "version" file decides
        /// between the first-run defaults and reading the saved files. The other files are opened
        /// with FileMode.Open, so they must exist whenever "version" does, which Save ensures by
        /// writing them all.
        /// </summary>
        public static void Load()
        {
            _storage = IsolatedStorageFile.GetUserStoreForApplication();
            // The current session gets a new id, and its stop time is DateTime.MaxValue until it
            // ends. It is kept apart from OldSessionData, which holds only sessions read from
            // "sessiondata".
            SessionData = new SessionData() { SessionId = Guid.NewGuid(), SessionStartTime = DateTime.Now, Deaths = 0, SessionStopTime = DateTime.MaxValue, IsTrialMode = false };
            if (_storage.FileExists("version"))
            {
                using (BinaryReader reader = new BinaryReader(new IsolatedStorageFileStream("version", FileMode.Open, _storage)))
                {
                    Version = reader.ReadSingle();
                }
            }
            // These collections and flags are reset on every load, before any file is read. Fields
            // that exist only in newer save formats therefore keep these defaults when an older
            // save lacks them.
            BadConnection = false;
            AchievementsUnlocked = new List<string>();
            LevelDeaths = new Dictionary<string, int>();
            Completed = new Dictionary<string, bool>();
            LevelsPlayedThisSession = new List<string>();
            OldSessionData = new List<SessionData>();
            TrialsTimers = new Dictionary<string, DateTime>();
            TrialsCompleted = new Dictionary<string, int>();
            TrialsChallenges = new Dictionary<string, TrialChallenge>();
            TrialsTime = new Dictionary<string, long>();
            LastAdShown = DateTime.MinValue;
            SkippedLevelPrompt = false;
            UploadAchievementsLater = false;
            UploadLaterScore = false;
            SkippedLevelPrompt = false;
            GameReset = false;
            DisableTapToStart = false;
            UploadTelemetryLater = false;
            DisableAdsCount = 0;
            DisableAdsPrompt = false;
            TrialsIntroPrompt = false;
            DisableGooglePlay = false;
            // First run: no save exists, so defaults are set and a fresh ClientId is generated.
            // Nothing is written until Save is called.
            if (!_storage.FileExists("version"))
            {
                Speed = 15f;
                IsMusicMuted = false;
                AreEffectsMuted = false;
                Version = CurrentSaveVersion;
                TotalDeaths = 0;
                UserName = "NULL";
                CompletedLevels = 0;
                // Counts this first launch. A later load adds one to the stored count.
                AppLaunches = 1;
                RateLater = false;
                GameReset = false;
                SkippedLevelPrompt = false;
                TrialsIntroPrompt = false;
                DisableAdsPrompt = false;
                DisableTapToStart = false;
                ClientId = Guid.NewGuid().ToString();
                WorldRComplete = false;
                WorldGComplete = false;
                WorldBComplete = false;
                WorldAComplete = false;
                WorldRCompletedLevels = 0;
                WorldGCompletedLevels = 0;
                WorldBCompletedLevels = 0;
                // Uses -1 to mean no leaderboard id has been stored yet.
                LeaderboardId = -1L;
                DisableAdsCount = 0;
            }
            else
            {
                // The read order here must match the write order in Save exactly. Fields added
                // later sit at the end and are read only when Version is at least the release that
                // introduced them, so older, shorter files still parse.
                using (BinaryReader reader = new BinaryReader(new IsolatedStorageFileStream("data", FileMode.Open, _storage)))
                {
                    IsMusicMuted = reader.ReadBoolean();
                    AreEffectsMuted = reader.ReadBoolean();
                    TotalDeaths = reader.ReadInt32();
                    CompletedLevels = reader.ReadInt32();
                    Speed = reader.ReadSingle();
                    UserName = reader.ReadString();
                    ClientId = reader.ReadString();
                    WorldRComplete = reader.ReadBoolean();
                    WorldGComplete = reader.ReadBoolean();
                    WorldBComplete = reader.ReadBoolean();
                    WorldAComplete = reader.ReadBoolean();
                    WorldRCompletedLevels = reader.ReadInt32();
                    WorldGCompletedLevels = reader.ReadInt32();
                    WorldBCompletedLevels = reader.ReadInt32();
                    // Each load counts as one more launch. For example, a stored 4 becomes 5, and
                    // the next Save writes 5.
                    AppLaunches = reader.ReadInt32() + 1;
                    RateLater = reader.ReadBoolean();
                    if (Version >= 5.1f)
                    {
                        UploadAchievementsLater = reader.ReadBoolean();
                        UploadLaterScore = reader.ReadBoolean();
                    }
                    if (Version >= 5.2f)
                    {
                        SkippedLevelPrompt = reader.ReadBoolean();
                    }
                    if (Version >= 5.3f)
                    {
                        LeaderboardId = reader.ReadInt64();
                        UploadTelemetryLater = reader.ReadBoolean();
                        GameReset = reader.ReadBoolean();
                        DisableTapToStart = reader.ReadBoolean();
                    }
                    if (Version >= 5.5f)
                    {
                        DisableAdsCount = reader.ReadInt32();
                    }
                    if (Version >= 5.6f)
                    {
                        DisableAdsPrompt = reader.ReadBoolean();
                        TrialsIntroPrompt = reader.ReadBoolean();
                    }
                    if (Version >= 5.7f)
                    {
                        DisableGooglePlay = reader.ReadBoolean();
                    }
                }
                // Pairs of level key and death count are read until PeekChar reports end of
                // stream. The file has no count prefix.
                using (BinaryReader reader = new BinaryReader(new IsolatedStorageFileStream("levels", FileMode.Open, _storage)))
                {
                    while (reader.PeekChar() != -1)
                        LevelDeaths.Add(reader.ReadString(), reader.ReadInt32());
                }
                using (BinaryReader reader = new BinaryReader(new IsolatedStorageFileStream("completed", FileMode.Open, _storage)))
                {
                    // If we ended up with an empty file but saved CompletedLevels > 0, reset the completion count
                    if (reader.PeekChar() == -1 && CompletedLevels > 0)
                        CompletedLevels = 0;

                    while (reader.PeekChar() != -1)
                    {
                        Completed.Add(reader.ReadString(), reader.ReadBoolean());
                    }
                }

                // A plain list of achievement keys, read until end of stream.
                using (BinaryReader reader = new BinaryReader(new IsolatedStorageFileStream("achievements", FileMode.Open, _storage)))
                {
                    while (reader.PeekChar() != -1)
                        AchievementsUnlocked.Add(reader.ReadString());
                }

                // Migrates saves from version 5 or earlier. Deaths on levels that were never
                // completed are taken out of TotalDeaths: with TotalDeaths 20 and uncompleted
                // "R:2" holding 6 deaths, the total becomes 14. Deferred uploads are retried, and
                // Save then rewrites every file in the current format.
                if (Version <= 5f)
                {
                    foreach (string key in LevelDeaths.Keys)
                        if (!Completed.ContainsKey(key)) TotalDeaths -= LevelDeaths[key];
                    Achievements.UploadDeferredAchievementData();
                    Leaderboard.UploadDeferredScoreData();
                    Save();
                }
                // These two files begin with an Int32 count that Save writes. Load skips the count
                // and reads entries until the stream ends.
                if (Version >= 5.3f)
                {
                    using (BinaryReader reader = new BinaryReader(new IsolatedStorageFileStream("levelsplayed", FileMode.Open, _storage)))
                    {
                        reader.ReadInt32();
                        while (reader.PeekChar() != -1)
                        {
                            LevelsPlayedThisSession.Add(reader.ReadString());
                        }
                    }

                    using (BinaryReader reader = new BinaryReader(new IsolatedStorageFileStream("sessiondata", FileMode.Open, _storage)))
                    {
                        reader.ReadInt32();
                        while (reader.PeekChar() != -1)
                        {
                            // Start and stop times use local FILETIME values, matching ToFileTime
                            // in Save.
                            OldSessionData.Add(new SessionData
                            {
                                SessionId = Guid.Parse(reader.ReadString()),
                                SessionStartTime = DateTime.FromFileTime(reader.ReadInt64()),
                                Deaths = reader.ReadInt32(),
                                SessionStopTime = DateTime.FromFileTime(reader.ReadInt64()),
                                IsTrialMode = reader.ReadBoolean()
                            });
                        }
                    }
                }

                if (Version >= 5.4f)
                {
#region -- Trials Timers --
                    using (BinaryReader reader = new BinaryReader(new IsolatedStorageFileStream("trialstimers", FileMode.Open, _storage)))
                    {
                        while (reader.PeekChar() != -1)
                        {
                            // Uses UTC FILETIME values, matching ToFileTimeUtc in Save.
                            TrialsTimers.Add(reader.ReadString(), DateTime.FromFileTimeUtc(reader.ReadInt64()));
                        }
                    }
#endregion

#region -- Trials Completed --
                    using (
                        BinaryReader reader =
                            new BinaryReader(new IsolatedStorageFileStream("trialscompleted", FileMode.Open,
                                                                           _storage)))
                    {
                        while (reader.PeekChar() != -1)
                        {
                            TrialsCompleted.Add(reader.ReadString(), reader.ReadInt32());
                        }
                    }
#endregion

#region -- Trials Time --
                    using (BinaryReader reader = new BinaryReader(new IsolatedStorageFileStream("trialstime", FileMode.Open, _storage)))
                    {
                        while (reader.PeekChar() != -1)
                        {
                            TrialsTime.Add(reader.ReadString(), reader.ReadInt64());
                        }
                    }
#endregion

#region -- Backwards compatible achievements for never dying --
                    // Grants each world's no-death achievement on load when the deaths summed for
                    // that world are zero and its listed final level is marked completed. A world
                    // with no recorded deaths also sums to 0, so the completion check is what
                    // gates the award.
                    int r_death_count = GetWorldDeathCount("R");
                    if(r_death_count == 0 && Completed.ContainsKey("R:B") && Completed["R:B"]) Achievements.AwardAchievement("5070ab42563d8a77bc006dc9");
                    int g_death_count = GetWorldDeathCount("G");
                    if(g_death_count == 0 && Completed.ContainsKey("G:B") && Completed["G:B"]) Achievements.AwardAchievement("5070ab6a563d8a77bc006dcd");
                    int b_death_count = GetWorldDeathCount("B");
                    if(b_death_count == 0 && Completed.ContainsKey("B:B") && Completed["B:B"]) Achievements.AwardAchievement("5070ab8c563d8a77bc006dd4");
                    int w_death_count = GetWorldDeathCount("0");
                    if(w_death_count == 0 && Completed.ContainsKey("0:4") && Completed["0:4"]) Achievements.AwardAchievement("5070ab9d563d8a77bc006dd6");
#endregion
                }

                // Saves older than 5.3 may hold a completion count above MaxLevels, so it is
                // clamped before the score upload. For these saves, UploadDeferredScoreData is
                // called again just below.
                if (Version < 5.3f)
                {
                    if (CompletedLevels > MaxLevels)
                        CompletedLevels = MaxLevels;
                    Leaderboard.UploadDeferredScoreData();
                }
                // Every load from an existing save retries any deferred score and achievement
                // uploads.
                Leaderboard.UploadDeferredScoreData();
                Achievements.UploadDeferredAchievementData();
            }
            // Set only after every step above succeeds.
            IsLoaded = true;
        }

        /// <summary>
        /// Writes every save file with FileMode.Create, which replaces the old contents. The "data"
        /// field order must match the read order in Load. Add new fields only at the end, and read
        /// them in Load under a matching Version check.
        /// </summary>
        public static void Save()
        {
            Saving = true;
            // A pending achievement is saved as a deferred upload, so it can be retried on a later
            // launch.
            if (AchievementPending) UploadAchievementsLater = true;
            using (BinaryWriter writer = new BinaryWriter(new IsolatedStorageFileStream("data", FileMode.Create, _storage)))
            {
                writer.Seek(0, SeekOrigin.Begin);
                writer.Write(IsMusicMuted);
                writer.Write(AreEffectsMuted);
                writer.Write(TotalDeaths);
                writer.Write(CompletedLevels);
                writer.Write(Speed);
                writer.Write(UserName);
                writer.Write(ClientId);
                writer.Write(WorldRComplete);
                writer.Write(WorldGComplete);
                writer.Write(WorldBComplete);
                writer.Write(WorldAComplete);
                writer.Write(WorldRCompletedLevels);
                writer.Write(WorldGCompletedLevels);
                writer.Write(WorldBCompletedLevels);
                writer.Write(AppLaunches);
                writer.Write(RateLater);
                writer.Write(UploadAchievementsLater);
                writer.Write(UploadLaterScore);
                writer.Write(SkippedLevelPrompt);
                writer.Write(LeaderboardId);
                writer.Write(UploadTelemetryLater);
                writer.Write(GameReset);
                writer.Write(DisableTapToStart);
                writer.Write(DisableAdsCount);
                writer.Write(DisableAdsPrompt);
                writer.Write(TrialsIntroPrompt);
                writer.Write(DisableGooglePlay);
            }

            using (BinaryWriter writer = new BinaryWriter(new IsolatedStorageFileStream("levels", FileMode.Create, _storage)))
            {
                foreach (string key in LevelDeaths.Keys)
                {
                    writer.Write(key);
                    writer.Write(LevelDeaths[key]);
                }
            }

            using (BinaryWriter writer = new BinaryWriter(new IsolatedStorageFileStream("completed", FileMode.Create, _storage)))
            {
                foreach (string key in Completed.Keys)
                {
                    writer.Write(key);
                    writer.Write(Completed[key]);
                }
            }

            // OpenOrCreate does not truncate the file. The single float rewrites the four bytes
            // Load reads from the start.
            using (BinaryWriter writer = new BinaryWriter(new IsolatedStorageFileStream("version", FileMode.OpenOrCreate, _storage)))
            {
                writer.Write(CurrentSaveVersion);
            }

            using (BinaryWriter writer = new BinaryWriter(new IsolatedStorageFileStream("achievements", FileMode.Create, _storage)))
            {
                foreach (string key in AchievementsUnlocked)
                    writer.Write(key);
            }

            using (BinaryWriter writer = new BinaryWriter(new IsolatedStorageFileStream("levelsplayed", FileMode.Create, _storage)))
            {
                // This count prefix is written for Load, which reads and discards it.
                writer.Write(LevelsPlayedThisSession.Count);
                foreach (string key in LevelsPlayedThisSession)
                {
                    writer.Write(key);
                }
            }

            using (BinaryWriter writer = new BinaryWriter(new IsolatedStorageFileStream("sessiondata", FileMode.Create, _storage)))
            {
                writer.Write(OldSessionData.Count);
                foreach (SessionData session in OldSessionData)
                {
                    writer.Write(session.SessionId.ToString());
                    writer.Write(session.SessionStartTime.ToFileTime());
                    writer.Write(session.Deaths);
                    writer.Write(session.SessionStopTime.ToFileTime());
                    writer.Write(session.IsTrialMode);
                }
            }

            using (BinaryWriter writer = new BinaryWriter(new IsolatedStorageFileStream("trialstimers", FileMode.Create, _storage)))
            {
                foreach (string key in TrialsTimers.Keys)
                {
                    writer.Write(key);
                    writer.Write(TrialsTimers[key].ToFileTimeUtc());
                }
            }

            using (BinaryWriter writer = new BinaryWriter(new IsolatedStorageFileStream("trialscompleted", FileMode.Create, _storage)))
            {
                foreach (string key in TrialsCompleted.Keys)
                {
                    writer.Write(key);
                    writer.Write(TrialsCompleted[key]);
                }
            }

            using (BinaryWriter writer = new BinaryWriter(new IsolatedStorageFileStream("trialstime", FileMode.Create, _storage)))
            {
                foreach (string key in TrialsTime.Keys)
                {
                    writer.Write(key);
                    writer.Write(TrialsTime[key]);
                }
            }
            Saving = false;
        }

        /// <summary>
        /// Returns -1 when the level has no entry, which keeps "never recorded" apart from a real
        /// count of zero.
        /// </summary>
        public static int GetLevelDeathCount(string levelName)
        {
            if (LevelDeaths.ContainsKey(levelName))
                return LevelDeaths[levelName];
            return -1;
        }

        /// <summary>
        /// Sums the deaths of every level whose key starts with the world name plus a colon. With
        /// {"R:1":3, "R:2":0, "G:1":5}, the name "R" gives 3. The colon stops one world name from
        /// matching another name that begins with it.
        /// </summary>
        public static int GetWorldDeathCount(string worldName)
        {
            return LevelDeaths.Where(l => l.Key.StartsWith(worldName + ":")).Sum(l => l.Value);
        }

        /// <summary>
        /// Does nothing once the level has any entry in Completed, even a false one, so the death
        /// count is frozen from the first completion on.
        /// </summary>
        public static void SetLevelDeathCount(string levelName, int deaths)
        {
            if (Completed.ContainsKey(levelName)) return;
            LevelDeaths[levelName] = deaths;
        }

        /// <summary>
        /// True only when the level has an entry and that entry is true.
        /// </summary>
        public static bool GetCompleted(string levelName)
        {
            return Completed.ContainsKey(levelName) && Completed[levelName];
        }

        /// <summary>
        /// Empties TrialsChallenges and then runs the callback at once, on the same thread. A null
        /// callback throws.
        /// </summary>
        public static void LoadChallenges(Action callback)
        {
            TrialsChallenges.Clear();
            callback.Invoke();
        }

        /// <summary>
        /// A level counts as challenged when it has any entry in TrialsChallenges.
        /// </summary>
        public static bool GetChallenged(string levelName)
        {
            if (TrialsChallenges.ContainsKey(levelName))
                return true;
            return false;
        }
        /// <summary>
        /// An entry in TrialsChallenges, keyed by level name.
        /// </summary>
        public class TrialChallenge
        {
            public TrialChallengeType type { get; set; }
            public long score;
        }
        public enum TrialChallengeType
        {
            deaths,
            time,
            combined
        }

        /// <summary>
        /// Marks the level completed and adds it to this session's list without duplicates. It then
        /// logs a completion event and uploads the current CompletedLevels value, which this method
        /// leaves unchanged. Nothing is saved to disk here.
        /// </summary>
        public static void SetLevelCompleted(string levelName)
        {
            Completed[levelName] = true;
            if (!LevelsPlayedThisSession.Contains(levelName))
                LevelsPlayedThisSession.Add(levelName);
            if (levelName.StartsWith("TRIALS:"))
            {
                // The first completion of a trial stores 0 and each later one adds 1. A third
                // completion therefore stores 2.
                if (!TrialsCompleted.ContainsKey(levelName))
                    TrialsCompleted[levelName] = 0;
                else
                    TrialsCompleted[levelName]++;
                //Talvivik Event
                Dictionary<string, string> messageDictionary = new Dictionary<string, string>();
                messageDictionary.Add("Name", Engine.StoryEvents.CurrentEvent.Name.ToString());
                messageDictionary.Add("Deaths", Engine.Players.CurrentPlayer.DeathsThisStage.ToString());
                // The key is built from the current act and event names rather than from
                // levelName. It must match a key that TrialsCompleted already has, or the indexer
                // throws.
                messageDictionary.Add("Completed", TrialsCompleted[string.Format("{0}:{1}", Engine.StoryEvents.CurrentAct.Name, Engine.StoryEvents.CurrentEvent.Name)].ToString());
                messageDictionary.Add("Challenged", TrialsChallenges.ContainsKey(string.Format("{0}:{1}", Engine.StoryEvents.CurrentAct.Name, Engine.StoryEvents.CurrentEvent.Name)).ToString());
                TalvivikAgent.LogEvent("Trial_Completed", messageDictionary);
            }
            else
            {
                //Talvivik Event
                Dictionary<string, string> messageDictionary = new Dictionary<string, string>();
                messageDictionary.Add("Name", string.Format("{0}:{1}", Engine.StoryEvents.CurrentAct.Name, Engine.StoryEvents.CurrentEvent.Name));
                messageDictionary.Add("Deaths", Engine.Players.CurrentPlayer.DeathsThisStage.ToString());
                TalvivikAgent.LogEvent("Level_Completed", messageDictionary);
            }
            Leaderboard.UploadLevelsCompletedScore(CompletedLevels);
        }

        /// <summary>
        /// Clears the main level progress, per-level deaths and world completion, then resets the
        /// story events. Trials data, achievements, preferences and ClientId are kept. The
        /// collections are replaced with new instances rather than cleared, and nothing is written
        /// to disk until Save runs.
        /// </summary>
        public static void ResetGame()
        {
            //Talvivik Event
            TalvivikAgent.LogEvent("Reset_Game");
            TotalDeaths = 0;
            LevelsPlayedThisSession = new List<string>();
            Completed = new Dictionary<string, bool>();
            CompletedLevels = 0;
            LevelDeaths = new Dictionary<string, int>();
            WorldRComplete = false;
            WorldGComplete = false;
            WorldBComplete = false;
            WorldAComplete = false;
            WorldRCompletedLevels = 0;
            WorldGCompletedLevels = 0;
            WorldBCompletedLevels = 0;

            Engine.StoryEvents.ResetAll();
        }
    }
}
