/*
 * Declares an assignment-creation action contract: Init receives user, request and response,
 * Execute takes no arguments, and AssignmentId is readable and writable.
 */
using System.Data.Sql;
using System.Data.SqlClient;
using log4net;

using GARRETEC.API.Entity;
using GARRETEC.API.Framework;
namespace GARRETEC.API.Managers
{
    public interface ICreateAssignmentAction
    {
        int AssignmentId { get; set; }
        void Init(User user, CreateAssignmentRequest request, CreateAssignmentResponse response);
        void Execute();
    }
}
