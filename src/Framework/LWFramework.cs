/*
 * Declares two enumerations with explicit integer values: ActionType, which numbers a set of named
 * operations, and eFileType, which tells a source file from a delivery file.
 */
using System.Web;
using System.Data.Odbc;
using System.Data.SqlClient;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using log4net;



using System.IO.Compression;

using GARRETEC.API.Entity;


using System.ServiceModel;
using log4net.Config;
using System.Xml.Serialization;

#region enumeration
namespace GARRETEC.API.Framework
{
    /// <summary>
    /// Every value is set explicitly, and the values fall in three bands: 1 to 19, 100 to 112 and
    /// 501 to 504. Because of this, a stored or transmitted number keeps its meaning even if
    /// members are reordered.
    /// </summary>
    public enum ActionType
    {

        UploadFile = 1,
        CreateAssignment = 2,
        CreateProject = 3,
        FileDownload = 4,
        StopSession = 5,
        CreateSession = 6,
        GetProjectsData = 7,
        GetStatus = 8,
        GetStatuses = 9,
        GetTranslatedData = 10,
        StartSession = 11,
        ProjectSynchronized = 13,
        GetLanguages = 14,
        AutheticateUser = 15,
        GetUserProfile = 16,
        GetFileName = 17,
        GetTerms = 18,
        GetAssignmentPriceAction = 19,
        UploadDelivery = 100,
        UploadSource = 101,
        SynchornizeTMX = 102,
        GetTranslatonMemoryId = 103,
        GetTermTranslations = 104,
        GetAssignmentInfo = 105,
        AddTerms = 106,
        GetClientLanguagesAction = 107,
        GetIsUserHasTranslationAgentAccess = 108,
        GetTermsListByIdsListAction = 109,
        UpdateTermsList = 110,
        GetTermFamilyAction = 111,
        UpdateTermFamilyAction = 112,
        GetProjectByCompany = 501,
        CreateCompany = 502,
        GetCompanyInfo = 503,
        GetWorkAreaList = 504
    }
    /// <summary>
    /// Source is 0, so an uninitialised eFileType field or default(eFileType) reads as Source.
    /// </summary>
    public enum eFileType
    {
        Source = 0,
        Delivery = 1
    }


}
#endregion
