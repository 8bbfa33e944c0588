/*
 * Declares the internal endpoint's web methods on top of every IService method. These cover
 * delivery and source uploads, TMX synchronization, assignment status and info, and glossary reads
 * and edits. They also cover file access by Guid, client languages and the older CreateSession.
 */
using GARRETEC.API.Actions.CreateSession;

namespace GARRETEC.API
{
    /// <summary>
    /// The web methods that the internal endpoint (InternalService) adds to the public ones.
    /// </summary>
    public interface IInternalService : IService
    {
        InternalActions.UploadDeliveryResponse UploadDelivery(InternalActions.UploadDeliveryRequest request);
        /// <summary>
        /// StartUploadFile takes a request type from InternalActions but returns a
        /// StartUploadFileResponse from outside that namespace.
        /// </summary>
        StartUploadFileResponse StartUploadFile(InternalActions.StartUploadFileRequest request);
        InternalActions.UploadSourceResponse UploadSource(InternalActions.UploadSourceRequest request);
        InternalActions.SynchronizeTMXResponse SyncronizeTMX(InternalActions.SynchronizeTMXRequest request);
        InternalActions.GetAssignmentStatus.GetAssignmentStatusResponse GetAssignmentStatus(InternalActions.GetAssignmentStatus.GetAssignmentStatusRequest request);
        InternalActions.GetAssignmentInfo.GetAssignmentInfoResponse GetAssignmentInfo(InternalActions.GetAssignmentInfo.GetAssignmentInfoRequest request);
        InternalActions.GetTermTranslations.GetTermTranslationsResponse GetTermTranslations(InternalActions.GetTermTranslations.GetTermTranslationsRequest request);
        InternalActions.AddTerms.AddTermsResponse AddTerms(InternalActions.AddTerms.AddTermsRequest request);
        InternalActions.TermFamily.GetTermFamilyResponse GetTermFamilyByTermId(InternalActions.TermFamily.GetTermFamilyRequest request);
        InternalActions.TermFamily.UpdateTermFamilyResponse UpdateTermFamily(InternalActions.TermFamily.UpdateTermFamilyRequest request);
        /// <summary>
        /// This by-Guid download is also what DownloadFileAction calls after mapping a file id to
        /// its Guid.
        /// </summary>
        InternalActions.DownloadFileByGuidResponse DownloadFileByGuid(InternalActions.DownloadFileByGuidRequest request);
        InternalActions.GetFileNameByGuidResponse GetFileNameByGuidID(InternalActions.GetFileNameByGuidRequest request);
        InternalActions.GetClientLanguagesResponse GetClientLanguages(InternalActions.GetClientLanguagesRequest request);
        /// <summary>
        /// CreateSessionRequest derives from StartSessionRequest, so this method accepts the same
        /// fields as StartSession.
        /// </summary>
        CreateSessionResponse CreateSession(CreateSessionRequest request);
    }
}
