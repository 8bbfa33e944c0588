/*
 * Lists the public endpoint's web methods, each taking one request type and returning one response
 * type. IInternalService inherits all of them. The set covers sessions, languages, assignments,
 * projects, uploads and downloads, statuses, profiles and glossary lookups.
 */
namespace GARRETEC.API
{
    /// <summary>
    /// The web methods of the public endpoint (Service).
    /// </summary>
    public interface IService
    {
        /// <summary>
        /// StartSession returns the session id that later calls carry. StopSession ends the session
        /// and also deletes its upload folder.
        /// </summary>
        StartSessionResponse StartSession(StartSessionRequest request);
        GetLanguagesResponse GetLanguages(GetLanguagesRequest request);
        StopSessionResponse StopSession(StopSessionRequest request);
        CreateAssignmentResponse CreateAssignment(CreateAssignmentRequest request);
        UploadFileResponse UploadFile(UploadFileRequest request);
        CreateProjectResponse CreateProject(CreateProjectRequest request);
        GetProjectsDataResponse GetProjectsData(GetProjectsDataRequest request);
        GetStatusesResponse GetStatuses(GetStatusesRequest request);
        ProjectSynchronizedResponse ProjectSynchronized(ProjectSynchronizedRequest request);
        GetTranslatedDataResponse GetTranslatedData(GetTranslatedDataRequest request);
        /// <summary>
        /// Works in chunks: each call carries the Downloaded count, and the reply returns the new
        /// count, the file size and the data.
        /// </summary>
        DownloadFileResponse DownloadFile(DownloadFileRequest request);
        Actions.Autheticate.AutheticateResponse Autheticate(Actions.Autheticate.AutheticateRequest request);
        Actions.GetProfile.GetProfileResponse GetProfile(Actions.GetProfile.GetProfileRequest request);
        Actions.GetFileName.GetFileNameResponse GetFileNameByID(Actions.GetFileName.GetFileNameRequest request);
        Actions.GetAssignmentPriceResponse GetAssignmentPrice(Actions.GetAssignmentPriceRequest request);
        Actions.GetTermsResponse GetTerms(Actions.GetTermsRequest request);
        /// <summary>
        /// This method is public even though its request and response types live in the
        /// InternalActions namespace.
        /// </summary>
        GARRETEC.API.InternalActions.GetTermsListByIdsList.GetTermsListByIdsListResponse GetTermsListByIdsList(GARRETEC.API.InternalActions.GetTermsListByIdsList.GetTermsListByIdsListRequest request);
    }
}
