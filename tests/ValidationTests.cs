/*
 * Checks the errors that requests collect before a job runs, using the helpers of ServiceTests
 * through the static import. Codes flattens the error list into one comma-separated string, so
 * each assertion fixes both the count and the order of the errors. The assembly attribute makes
 * the test classes run one after another, while single tests still start their own parallel calls.
 */
using System;
using System.Linq;
using GARRETEC.API.Actions;
using GARRETEC.API.Actions.GetFileName;
using GARRETEC.API.InternalActions;
using Xunit;
using static GARRETEC.API.Tests.ServiceTests;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace GARRETEC.API.Tests
{
    /// <summary>
    /// The checks that requests pass before a job runs.
    /// </summary>
    public class ValidationTests
    {
        /// <summary>
        /// Joins the error codes in reply order, so the result for no errors is an empty string.
        /// </summary>
        static string Codes(BaseResponse response)
        {
            return string.Join(",", response.Errors.Select(e => e.Code));
        }

        [Fact]
        public void CreateAssignmentReportsEveryMissingField()
        {
            CreateAssignmentResponse response = Soap.Call<CreateAssignmentResponse>("Service", "CreateAssignment", new CreateAssignmentRequest { SessionId = Login() });
            // Seven required fields are missing, and each message names its field.
            Assert.Equal(7, response.Errors.Count(e => e.Code == ErrorCodes.RequiredField));
            Assert.Contains(response.Errors, e => e.Message.Contains("RequiredDeliveryTime"));
            Assert.Equal(0, response.AssignmentId);
        }

        [Fact]
        public void CreateAssignmentChecksLanguagesAndTheApiCustomer()
        {
            CreateAssignmentRequest request = Assignment(Login());
            request.LanguageSource = 99;
            request.LanguageTarget = 98;
            request.APICustomerID = Guid.NewGuid();
            // Both bad language ids are reported before the unknown API customer, and all three
            // come in one reply.
            Assert.Equal("WrongLanguageId,WrongLanguageId,WrongAPICustomerID", Codes(Soap.Call<CreateAssignmentResponse>("Service", "CreateAssignment", request)));
        }

        [Fact]
        public void CreateAssignmentTrimsLongTexts()
        {
            CreateAssignmentRequest request = Assignment(Login());
            request.ReferenceNumber = new string('r', 60);
            request.Description = new string('d', 400);
            request.Comment = new string('c', 4100);
            int id = Soap.Call<CreateAssignmentResponse>("Service", "CreateAssignment", request).AssignmentId;
            // Overlong texts are cut rather than refused: 60, 400 and 4100 characters are stored
            // as 50, 350 and 4000.
            Assert.Equal("50 350 4000", Db.Scalar("select concat(length(Reference), ' ', length(Description), ' ', length(Comment)) from CustomerJobs where JobID = @p0", id));
        }

        [Fact]
        public void CreateProjectNeedsNameDescriptionAndJobs()
        {
            CreateProjectRequest request = new CreateProjectRequest { SessionId = Login(), Name = "", Description = "", Jobs = new int[0] };
            // An empty name, an empty description and an empty job list each give their own
            // RequiredField.
            Assert.Equal("RequiredField,RequiredField,RequiredField", Codes(Soap.Call<CreateProjectResponse>("Service", "CreateProject", request)));
        }

        [Fact]
        public void GetStatusesNeedsThePeriodAndAKnownApiCustomer()
        {
            // With no customer and no period, three RequiredField errors come back. With all of
            // them present, only the unknown customer is reported.
            Assert.Equal("RequiredField,RequiredField,RequiredField", Codes(Soap.Call<GetStatusesResponse>("Service", "GetStatuses", new GetStatusesRequest { SessionId = Login() })));
            GetStatusesRequest request = new GetStatusesRequest { SessionId = Login(), APICustomerID = Guid.NewGuid(), StartDate = DateTime.Today, EndDate = DateTime.Today };
            Assert.Equal("WrongAPICustomerID", Codes(Soap.Call<GetStatusesResponse>("Service", "GetStatuses", request)));
        }

        [Fact]
        public void IdAndGuidRequestsNeedTheirId()
        {
            string session = Login();
            Assert.Equal("RequiredField", Codes(Soap.Call<GetFileNameResponse>("Service", "GetFileNameByID", new GetFileNameRequest { SessionId = session })));
            Assert.Equal("RequiredField", Codes(Soap.Call<GetAssignmentPriceResponse>("Service", "GetAssignmentPrice", new GetAssignmentPriceRequest { SessionId = session })));
            // The internal endpoint's Guid lookup applies the same rule as the id-based jobs.
            Assert.Equal("RequiredField", Codes(Soap.Call<GetFileNameByGuidResponse>("InternalService", "GetFileNameByGuidID", new GetFileNameByGuidRequest { SessionId = session })));
        }

        [Fact]
        public void AMissingSessionIsRequiredAndUnknown()
        {
            // An empty session id is reported both as missing and as unknown.
            Assert.Equal("RequiredField,WrongSessionIdentifier", Codes(Soap.Call<GetLanguagesResponse>("Service", "GetLanguages", new GetLanguagesRequest { SessionId = "" })));
        }
    }
}
