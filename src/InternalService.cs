/*
 * Web service for internal operations: uploads, TMX synchronisation, assignment status and info,
 * terms, files and sessions. Every method creates a new action object, passes the request to its
 * Execute and returns the response unchanged, so no state is kept between calls here. It derives
 * from Service, so the public operations are exposed on this endpoint as well. ASP.NET
 * compatibility is allowed, not required.
 */
using System;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.ServiceModel.Activation;
using GARRETEC.API.Actions.CreateSession;

namespace GARRETEC.API
{
    /// <summary>
    /// Summary description for InternalService
    /// </summary>
    [WebService(Namespace = "http://www.aldalio.com/", Description = "AldaLio API")]
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    public class InternalService : Service, IInternalService
    {
        /// <summary>
        /// A fresh action per request means concurrent uploads share no action state through this
        /// class.
        /// </summary>
        [WebMethod(Description = "Allows to upload a File like job delivery. "),]
        public InternalActions.UploadDeliveryResponse UploadDelivery(InternalActions.UploadDeliveryRequest request)
        {
            InternalActions.UploadDeliveryResponse response = new InternalActions.UploadDeliveryAction().Execute(request);
            return response;
        }

 
        /// <summary>
        /// The request type lives in InternalActions, but the response type is one of the public
        /// ones.
        /// </summary>
        [WebMethod(Description = "Start Uploads file to translate. If file exists delete it."),]
        public StartUploadFileResponse StartUploadFile(InternalActions.StartUploadFileRequest request)
        {
            StartUploadFileResponse response = new InternalActions.StartUploadFileAction().Execute(request);
            return response;
        }

        /// <summary>
        /// UploadSourceRequest derives from UploadDeliveryRequest and adds nothing, so source and
        /// delivery uploads take the same fields.
        /// </summary>
        [WebMethod(Description = "Allows to upload a File like job source. "),]
        public InternalActions.UploadSourceResponse UploadSource(InternalActions.UploadSourceRequest request)
        {
            InternalActions.UploadSourceResponse response = new InternalActions.UploadSourceAction().Execute(request);
            return response;
        }

        /// <summary>
        /// The web operation takes the method name, spelled SyncronizeTMX, so renaming it changes
        /// what clients must call.
        /// </summary>
        [WebMethod(Description = "Allow synchronize TMX with current one. "),]
        public InternalActions.SynchronizeTMXResponse SyncronizeTMX(InternalActions.SynchronizeTMXRequest request)
        {
            InternalActions.SynchronizeTMXResponse response = new InternalActions.SynchronizeTMXAction().Execute(request);
            return response;
        }

        [WebMethod(Description = "Returns assignment status by id."),]
        public InternalActions.GetAssignmentStatus.GetAssignmentStatusResponse GetAssignmentStatus(InternalActions.GetAssignmentStatus.GetAssignmentStatusRequest request)
        {
            InternalActions.GetAssignmentStatus.GetAssignmentStatusResponse response = new InternalActions.GetAssignmentStatus.GetAssignmentStatusAction().Execute(request);
            return response;
        }

        /// <summary>
        /// The action class name is used as it stands; the operation and response keep the
        /// GetAssignmentInfo name.
        /// </summary>
        [WebMethod(Description = "Gets assignment info by id."),]
        public InternalActions.GetAssignmentInfo.GetAssignmentInfoResponse GetAssignmentInfo(InternalActions.GetAssignmentInfo.GetAssignmentInfoRequest request)
        {
            InternalActions.GetAssignmentInfo.GetAssignmentInfoResponse response = new InternalActions.GetAssignmentInfo.GetAssigmentInfoAction().Execute(request);
            return response;
        }

        /// <summary>
        /// The company and language pair travel in the request; this method only passes it on.
        /// </summary>
        [WebMethod(Description = "Gets term translations for specified company and language pair"),]
        public InternalActions.GetTermTranslations.GetTermTranslationsResponse GetTermTranslations(InternalActions.GetTermTranslations.GetTermTranslationsRequest request)
        {
            InternalActions.GetTermTranslations.GetTermTranslationsResponse response = new InternalActions.GetTermTranslations.GetTermTranslationsAction().Execute(request);
            return response;
        }

        [WebMethod(Description = "Adds terms"),]
        public InternalActions.AddTerms.AddTermsResponse AddTerms(InternalActions.AddTerms.AddTermsRequest request)
        {
            InternalActions.AddTerms.AddTermsResponse response = new InternalActions.AddTerms.AddTermsAction().Execute(request);
            return response;
        }

        /// <summary>
        /// This read and the update below share the TermFamily namespace, so their request and
        /// response types sit side by side.
        /// </summary>
        [WebMethod(Description = "Get term family by term id"),]
        public InternalActions.TermFamily.GetTermFamilyResponse GetTermFamilyByTermId(InternalActions.TermFamily.GetTermFamilyRequest request)
        {
            InternalActions.TermFamily.GetTermFamilyResponse response = new InternalActions.TermFamily.GetTermFamilyAction().Execute(request);
            return response;
        }
        [WebMethod(Description = "Updates term family"),]
        public InternalActions.TermFamily.UpdateTermFamilyResponse UpdateTermFamily(InternalActions.TermFamily.UpdateTermFamilyRequest request)
        {
            InternalActions.TermFamily.UpdateTermFamilyResponse response = new InternalActions.TermFamily.UpdateTermFamilyAction().Execute(request);
            return response;
        }

        /// <summary>
        /// Like the other file methods here, it forwards the request unchanged; any lookup by Guid
        /// happens inside the action.
        /// </summary>
        [WebMethod(Description = "Download files by Guid. "),]
        public InternalActions.DownloadFileByGuidResponse DownloadFileByGuid(InternalActions.DownloadFileByGuidRequest request)
        {
            InternalActions.DownloadFileByGuidResponse response = new InternalActions.DownloadFileByGuidAction().Execute(request);
            return response;
        }

        /// <summary>
        /// Clients call this operation as GetFileNameByGuidID, although its request, response and
        /// action types omit the trailing "ID".
        /// </summary>
        [WebMethod(Description = "Get FileName by Guid. "),]
        public InternalActions.GetFileNameByGuidResponse GetFileNameByGuidID(InternalActions.GetFileNameByGuidRequest request)
        {
            InternalActions.GetFileNameByGuidResponse response = new InternalActions.GetFileNameByGuidAction().Execute(request);
            return response;
        }

        [WebMethod(Description = "Get Client Languges. "),]
        public InternalActions.GetClientLanguagesResponse GetClientLanguages(InternalActions.GetClientLanguagesRequest request)
        {
            InternalActions.GetClientLanguagesResponse response = new InternalActions.GetClientLanguagesAction().Execute(request);
            return response;
        }

        /// <summary>
        /// CreateSession types come from the imported Actions.CreateSession namespace, so they
        /// appear here without qualification.
        /// </summary>
        [WebMethod(Description = "Create session."),]
        public CreateSessionResponse CreateSession(CreateSessionRequest request)
        {
            CreateSessionResponse response = new CreateSessionAction().Execute(request);
            return response;
        }
    }
}
