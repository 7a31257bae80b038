/*
 * Plain holder for one play session's id, trial flag, start and stop times, and death count.
 */
using System;

namespace SuperPixelQuest
{
    public class SessionData
    {
        public Guid SessionId;
        public bool IsTrialMode;
        public DateTime SessionStartTime;
        public DateTime SessionStopTime;
        public int Deaths;
    }
}
