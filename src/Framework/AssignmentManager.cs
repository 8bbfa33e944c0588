/*
 * Static entry point for assignment work. Creation runs through one replaceable
 * ICreateAssignmentAction held in a static field, which defaults to CreateAssignmentAction. A lock
 * makes concurrent creations take turns. Status and file queries go straight to Job.
 */
using System;
using System.Collections;
using GARRETEC.API.Entity;
using GARRETEC.API.Managers;

namespace GARRETEC.API.Framework
{
    public class AssignmentManager
    {
        #region fields

        private static ICreateAssignmentAction _action;
        private static readonly object _createLock = new object();

        #endregion fields

        #region constructors

        static AssignmentManager()
        {
            _action = new CreateAssignmentAction();
        }

        #endregion constructors

        public static ICreateAssignmentAction Action
        {
            get { return _action; }
            // The field is static, so a replacement applies to every later CreateAssignment call
            // in the process.
            set { _action = value; }
        }

        #region public methods

        /// <summary>
        /// Init, Execute and the AssignmentId read go through one shared action, so concurrent
        /// calls take turns: each reads its own id.
        /// </summary>
        public static int CreateAssignment(User user, CreateAssignmentRequest request, CreateAssignmentResponse response)
        {
            // One lock object for every caller, because all of them share the single action
            // instance.
            lock (_createLock)
            {
                Action.Init(user, request, response);
                Action.Execute();
                return Action.AssignmentId;
            }
        }

        public static string GetStatus(int jobId)
        {
            return Job.GetStatus(jobId);
        }

        public static string GetStatuses(string guid, DateTime startDate, DateTime endDate)
        {
            return Job.GetStatuses(guid, startDate, endDate);
        }

        public static Hashtable GetFiles(int jobId, int userId)
        {
            return Job.GetTargetFiles(jobId, userId);
        }

        #endregion public methods
    }
}
