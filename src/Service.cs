/*
 * Public web service for client integrations: sessions, languages, assignments, projects,
 * statuses, file transfer, profiles, prices and terms. Every method creates a new action, runs its
 * Execute on the request and returns the response. CreateAssignment alone changes the request
 * first and alone is virtual, so a derived service can replace it. InternalService derives from
 * this class and so exposes all of these operations too. The term-list lookup is implemented in
 * InternalActions but published here.
 */
using System;
using System.ComponentModel;
using System.Web;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.ServiceModel.Activation;
using GARRETEC.API.InternalActions.GetTermsListByIdsList;

namespace GARRETEC.API
{
    /// <summary>
    /// Summary description for Service
    /// </summary>
    [WebService(Namespace = "http://www.aldalio.com/", Description = "AldaLio API")]
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    public class Service : System.Web.Services.WebService, IService
    {
        /// <summary>
        /// The session id returned here is what the other operations expect in their requests.
        /// </summary>
        [WebMethod(Description = "Authentication request start a new session on server side and return session Id that provide access."),]
        public StartSessionResponse StartSession(StartSessionRequest request)
        {
            StartSessionResponse response = new Actions.StartSessionAction().Execute(request);
            return response;
        }

        /// <summary>
        /// Each call builds its own action, so nothing is cached between requests in this class.
        /// </summary>
        [WebMethod(Description = "Return list of all supported languages."),]
        public GetLanguagesResponse GetLanguages(GetLanguagesRequest request)
        {
            GetLanguagesResponse response = new Actions.GetLanguagesAction().Execute(request);
            return response;
        }

        [WebMethod(Description = "Return list of all supported languages."),]
        public StopSessionResponse StopSession(StopSessionRequest request)
        {
            StopSessionResponse response = new Actions.StopSessionAction().Execute(request);
            return response;
        }

        /// <summary>
        /// Virtual so a derived service can override creation; in the code shown, InternalService
        /// does not.
        /// </summary>
        [WebMethod(Description = "Allow to create assignment."),]
        public virtual CreateAssignmentResponse CreateAssignment(CreateAssignmentRequest request)
        {
            // Only a null value changes here: null becomes an empty string, and an empty value is
            // assigned empty again, so the action never sees null in these two fields.
            if (String.IsNullOrEmpty(request.ReferenceNumber))
                request.ReferenceNumber = String.Empty;
            if (String.IsNullOrEmpty(request.Comment))
                request.Comment = String.Empty;

            CreateAssignmentResponse response = new Actions.CreateAssignmentAction().Execute(request);
            return response;
        }

        [WebMethod(Description = "Method allow to upload files to translate."),]
        public UploadFileResponse UploadFile(UploadFileRequest request)
        {
            // Each call appends one chunk; a client sends a large file as repeated calls with the
            // same name and reads UploadedSize to track progress.
            UploadFileResponse response = new Actions.UploadFileAction().Execute(request);
            return response;
        }

        [WebMethod(Description = "Allow to create project entity to combine new created assignment."),]
        public CreateProjectResponse CreateProject(CreateProjectRequest request)
        {
            CreateProjectResponse response = new Actions.CreateProjectAction().Execute(request);
            return response;
        }

        [WebMethod(Description = "Get information for all client not completed client projects and assignments."),]
        public GetProjectsDataResponse GetProjectsData(GetProjectsDataRequest request)
        {
            // The action authenticates the session itself before reading project data.
            GetProjectsDataResponse response = new Actions.GetProjectsDataAction().Execute(request);
            return response;
        }

        [WebMethod(Description = "Get statuses of assignments by client API GUID and some period of time."),]
        public GetStatusesResponse GetStatuses(GetStatusesRequest request)
        {
            GetStatusesResponse response = new Actions.GetStatusesAction().Execute(request);
            return response;
        }

        [WebMethod(Description = "When project completed and all files downloaded this method helps mark project like proceeded by client API and exclude it from synchronization process."),]
        public ProjectSynchronizedResponse ProjectSynchronized(ProjectSynchronizedRequest request)
        {
            // Marks a finished project so later synchronisation skips it, as the published
            // description states.
            ProjectSynchronizedResponse response = new Actions.ProjectSynchronizedAction().Execute(request);
            return response;
        }

        [WebMethod(Description = "This method returned the list of translated files ready to download for completed assignment."),]
        public GetTranslatedDataResponse GetTranslatedData(GetTranslatedDataRequest request)
        {
            GetTranslatedDataResponse response = new Actions.GetTranslatedDataAction().Execute(request);
            return response;
        }

        [WebMethod(Description = "Method allow to download file from server."),]
        public DownloadFileResponse DownloadFile(DownloadFileRequest request)
        {
            // Pairs with GetTranslatedData, which lists the files this call can fetch.
            DownloadFileResponse response = new Actions.DownloadFileAction().Execute(request);
            return response;
        }


        /// <summary>
        /// The operation name follows the method name, spelled Autheticate, and clients call it
        /// that way.
        /// </summary>
        [WebMethod(Description = "Method allow to get user profile by session id."),]
        public Actions.Autheticate.AutheticateResponse Autheticate(Actions.Autheticate.AutheticateRequest request)
        {
            // With an unknown session, the response has a null profile and a
            // WrongSessionIdentifier error rather than an exception.
            Actions.Autheticate.AutheticateResponse response = new Actions.Autheticate.AutheticateAction().Execute(request);
            return response;
        }
         
        [WebMethod(Description = "Method allow to get user profile by user name."),]
        public Actions.GetProfile.GetProfileResponse GetProfile(Actions.GetProfile.GetProfileRequest request)
        {
            Actions.GetProfile.GetProfileResponse response = new Actions.GetProfile.GetProfileAction().Execute(request);
            return response;
        }

        [WebMethod(Description = "Method allow to get file name by file id."),]
        public Actions.GetFileName.GetFileNameResponse GetFileNameByID(Actions.GetFileName.GetFileNameRequest request)
        {
            Actions.GetFileName.GetFileNameResponse response = new Actions.GetFileName.GetFileNameAction().Execute(request);
            return response;
        }

        [WebMethod(Description = "Method allow to get price of assignment by Assignment Id."),]
        public Actions.GetAssignmentPriceResponse GetAssignmentPrice(Actions.GetAssignmentPriceRequest request)
        {
            Actions.GetAssignmentPriceResponse response = new Actions.GetAssignmentPriceAction().Execute(request);
            return response;
        }

        /// <summary>
        /// Terms lookup. (TermTranslation object)
        /// </summary>
        [WebMethod(Description = "Terms lookup. (TermTranslation object)"),]
        public Actions.GetTermsResponse GetTerms(Actions.GetTermsRequest request)
        {
            // Same pattern as the other methods, returning the response without a local variable.
            return new Actions.GetTermsAction().Execute(request);
        }

        [WebMethod(Description = "Get terms list by terms id (returns list of Term objects)"),]
        public GARRETEC.API.InternalActions.GetTermsListByIdsList.GetTermsListByIdsListResponse GetTermsListByIdsList(GARRETEC.API.InternalActions.GetTermsListByIdsList.GetTermsListByIdsListRequest request)
        {
            // The action and types come from the InternalActions namespace, yet the operation is
            // published on this public service.
            return new GARRETEC.API.InternalActions.GetTermsListByIdsList.GetTermsListByIdsListAction().Execute(request);
        }
    }
}
