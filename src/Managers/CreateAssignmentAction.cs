/*
 * Builds and saves an assignment from a request. Init must run first, handing over the user,
 * request and response. Execute then fills the order from the request and the company's settings,
 * adds one job per entry of the order's job subtype list when the request asks for full service,
 * attaches the file ids held by the response and saves, leaving the new id in AssignmentId.
 */
using GARRETEC.API.Entity;
using GARRETEC.API.Framework;

namespace GARRETEC.API.Managers
{
    /// <summary>
    /// Builds the assignment of a CreateAssignment request: its order with the company's settings,
    /// the follow-up jobs of a full-service request and the uploaded files, and saves it.
    /// </summary>
    public class CreateAssignmentAction : ICreateAssignmentAction
    {
        private int assignmentId;
        private User user;
        private CreateAssignmentRequest request;
        private CreateAssignmentResponse response;

        public int AssignmentId
        {
            get { return assignmentId; }
            set { assignmentId = value; }
        }

        public void Init(User user, CreateAssignmentRequest request, CreateAssignmentResponse response)
        {
            this.user = user;
            this.request = request;
            this.response = response;
            // Clearing the id means a reused instance reports 0 until its next Execute saves.
            AssignmentId = 0;
        }

        public void Execute()
        {
            // A CompanyId of 0 or below counts as not given, so the company of the user's customer
            // record is used.
            Company company = new Company(request.CompanyId > 0 ? request.CompanyId : new Customer(user.Id).CompanyId);

            Assignment assignment = new Assignment();
            Order order = assignment.Order;
            order.CompanyId = company.Id;
            order.CustomerId = user.Id;
            order.PartnerGuid = request.APICustomerID.ToString();
            order.SendOffer = request.QuoteBeforeStart;
            order.SourceLanguageId = request.LanguageSource;
            order.TargetLanguageId = request.LanguageTarget;
            order.DeliveryDate = request.RequiredDeliveryTime;
            order.LWFullService = request.IsFullService;
            order.ReferenceNumber = request.ReferenceNumber;
            order.PrimaryWorkAreaId = request.PrimaryWorkAreaId;
            order.Description = request.Description;
            order.AccountId = request.AccountNo;
            order.Comment = request.Comment;
            // Any positive EnableAT or EnforceAT counts as on.
            order.EnableAgitoTranslate = company.EnableAT > 0;
            order.EnforceAgitoTranslate = company.EnforceAT > 0;
            order.FullServiceStandardId = company.FullServiceStandardId;

            if (request.IsFullService)
            {
                order.GetFullServiceStandardJobs();
                // The three lists are read at one index, so the language lists need at least as
                // many entries as JobSubTypes; e.g. two subtypes give two jobs, each with its own
                // language pair.
                for (int i = 0; i < order.JobSubTypes.Count; i++)
                {
                    Job job = new Job();
                    job.SubTypeId = (int)order.JobSubTypes[i];
                    job.SourceLanguageId = (int)order.JobSourceLanguageId[i];
                    job.TargetLanguageId = (int)order.JobTargetLanguageId[i];
                    assignment.Jobs.Add(job);
                }
            }

            assignment.FileId = response.FileIds;
            assignment.Save();
            AssignmentId = assignment.Id;

            // The uploaded files now belong to this assignment; the next one starts empty.
            APIManager.DeleteDirectory(request.SessionId);
        }
    }
}
