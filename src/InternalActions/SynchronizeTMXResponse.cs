/*
 * Response with no members beyond those of BaseResponse.
 */
using GARRETEC.API.Actions;
using GARRETEC.API.Framework;
using GARRETEC.DB;
using System.Data.SqlClient;
using System.Web.Services;
using log4net;


namespace GARRETEC.API.InternalActions
{
    public class SynchronizeTMXResponse: BaseResponse
    {
    }
}
