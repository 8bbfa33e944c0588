using System;
using System.Collections.Generic;
using GARRETEC.API.Entity;

namespace GARRETEC.API.Framework
{
    /// <summary>
    /// The service's own sessions: a session id (a Guid string, which also names the session's
    /// folder under TempStorageFolder) stands for a logged-in user until it has not been used for
    /// SessionTime minutes or is ended.
    /// </summary>
    public class SessionManager
    {
        private class Session
        {
            public User User;
            public DateTime LastUse;
        }

        private static readonly Dictionary<string, Session> sessions = new Dictionary<string, Session>();

        public static string StartSession(User user)
        {
            string sessionId = Guid.NewGuid().ToString();
            lock (sessions)
            {
                sessions[sessionId] = new Session { User = user, LastUse = DateTime.Now };
            }
            return sessionId;
        }

        /// <summary>
        /// Returns the session's user and renews the session, or null for an unknown or expired id.
        /// </summary>
        public static User Authenticate(string sessionId)
        {
            if (sessionId == null)
                return null;
            lock (sessions)
            {
                Session session;
                if (!sessions.TryGetValue(sessionId, out session))
                    return null;
                if (session.LastUse.AddMinutes(Configuration.SessionTime) < DateTime.Now)
                {
                    sessions.Remove(sessionId);
                    return null;
                }
                session.LastUse = DateTime.Now;
                return session.User;
            }
        }

        public static void EndSession(string sessionId)
        {
            lock (sessions)
            {
                sessions.Remove(sessionId);
            }
        }
    }
}
