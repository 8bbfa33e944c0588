/*
 * End-to-end tests that call each public job through the running service via Soap.Call, then check
 * the reply, the database through Db.Scalar, and the per-session upload folder on disk. Several
 * tests depend on one another's steps: uploads fill the folder TempStorage plus the session id,
 * and CreateAssignment, StopSession, UploadSource and DownloadFile are then expected to remove it.
 * The helpers log in, upload, and build a fully filled assignment request, which the tests reuse
 * and adjust. Fixed ids such as jobs 100 and 103, projects 10 to 12 and file 501 refer to rows the
 * tests expect the database to hold already.
 */
using System;
using System.IO;
using File = System.IO.File;
using System.Linq;
using GARRETEC.API.Actions;
using GARRETEC.API.Actions.Autheticate;
using GARRETEC.API.Actions.GetFileName;
using GARRETEC.API.Actions.GetProfile;
using GARRETEC.API.Entity;
using GARRETEC.API.InternalActions;
using GARRETEC.API.InternalActions.GetTermsListByIdsList;
using Xunit;

namespace GARRETEC.API.Tests
{
    /// <summary>
    /// The jobs of the public endpoint, each called through the running service.
    /// </summary>
    public class ServiceTests
    {
        /// <summary>
        /// Root of the per-session upload folders. A session's files sit in TempStorage +
        /// sessionId, so the tests can check both the folder's contents and whether it has been
        /// deleted.
        /// </summary>
        public const string TempStorage = "/tmp/garretec-api/temp/";
        /// <summary>
        /// API customer id that the service must recognise. ValidationTests swaps in a random Guid
        /// to get WrongAPICustomerID.
        /// </summary>
        public static readonly Guid ApiCustomer = new Guid("6f1c1d2e-0000-4000-8000-000000000001");

        /// <summary>
        /// Opens a session for the given user with the shared test password and returns only the
        /// SessionId, ignoring any errors in the reply.
        /// </summary>
        public static string Login(string user = "alice")
        {
            return Soap.Call<StartSessionResponse>("Service", "StartSession", new StartSessionRequest { UserName = user, UserPassword = "secret" }).SessionId;
        }

        /// <summary>
        /// Sends one chunk. Repeated calls with the same name append to the same file, and
        /// UploadedSize reports the total so far, not the size of the chunk.
        /// </summary>
        public static UploadFileResponse Upload(string session, string name, byte[] data)
        {
            return Soap.Call<UploadFileResponse>("Service", "UploadFile", new UploadFileRequest { SessionId = session, Filename = name, FileData = data });
        }

        /// <summary>
        /// Builds a request with every field that CreateAssignment requires. ValidationTests counts
        /// seven RequiredField errors when only SessionId is set, so tests change single fields
        /// from this baseline.
        /// </summary>
        public static CreateAssignmentRequest Assignment(string session)
        {
            return new CreateAssignmentRequest
            {
                SessionId = session, APICustomerID = ApiCustomer, LanguageSource = 1, LanguageTarget = 2,
                RequiredDeliveryTime = new DateTime(2027, 3, 1), Description = "user guide", Comment = "please hurry",
                ReferenceNumber = "PO-1", AccountNo = 5, PrimaryWorkAreaId = 3
            };
        }

        [Fact]
        public void StartSessionOpensASessionAndAWrongPasswordIsRefused()
        {
            string session = Login();
            // An empty Errors list on an ordinary call shows that the new session is accepted.
            Assert.Empty(Soap.Call<GetProjectsDataResponse>("Service", "GetProjectsData", new GetProjectsDataRequest { SessionId = session }).Errors);
            // A wrong password comes back as UnhandledException, not as a specific login code.
            Assert.Equal(ErrorCodes.UnhandledException, Soap.Call<StartSessionResponse>("Service", "StartSession", new StartSessionRequest { UserName = "alice", UserPassword = "wrong" }).Errors.Single().Code);
        }

        [Fact]
        public void StopSessionEndsTheSessionAndDeletesItsFolder()
        {
            string session = Login();
            // Uploading first makes sure the session folder exists, so the deletion check below
            // means something.
            Upload(session, "a.txt", new byte[] { 1 });
            Assert.Empty(Soap.Call<StopSessionResponse>("Service", "StopSession", new StopSessionRequest { SessionId = session }).Errors);
            Assert.False(Directory.Exists(TempStorage + session));
            // After StopSession the same id is rejected as unknown.
            Error error = Soap.Call<GetLanguagesResponse>("Service", "GetLanguages", new GetLanguagesRequest { SessionId = session }).Errors.Single();
            Assert.Equal(ErrorCodes.WrongSessionIdentifier, error.Code);
        }

        [Fact]
        public void GetLanguagesOnBothEndpoints()
        {
            string session = Login();
            foreach (string endpoint in new[] { "Service", "InternalService" })
            {
                Language[] languages = Soap.Call<GetLanguagesResponse>(endpoint, "GetLanguages", new GetLanguagesRequest { SessionId = session }).Languages;
                // Both endpoints must return the same eight languages, with English first.
                Assert.Equal(8, languages.Length);
                Assert.Equal("English", languages[0].LanguageName);
            }
        }

        [Fact]
        public void UploadFileAppendsChunksAndRefusesNamesOutsideTheSessionFolder()
        {
            string session = Login();
            Assert.Equal(3, Upload(session, "doc.txt", new byte[] { 1, 2, 3 }).UploadedSize);
            // Worked example: 3 bytes, then 2 more, give a cumulative size of 5 and a file holding
            // 1 to 5 in order.
            Assert.Equal(5, Upload(session, "doc.txt", new byte[] { 4, 5 }).UploadedSize);
            Assert.Equal(new byte[] { 1, 2, 3, 4, 5 }, File.ReadAllBytes(TempStorage + session + "/doc.txt"));
            // A name that climbs out of the session folder is refused with UnhandledException, and
            // no file appears in the parent folder.
            Assert.Equal(ErrorCodes.UnhandledException, Upload(session, "../escape.txt", new byte[] { 1 }).Errors.Single().Code);
            Assert.False(File.Exists(TempStorage + "escape.txt"));
        }

        [Fact]
        public void CreateAssignmentWithFilesSavesTheOrderAndEmptiesTheUploadFolder()
        {
            string session = Login();
            Upload(session, "source.docx", new byte[] { 9, 9 });
            CreateAssignmentResponse response = Soap.Call<CreateAssignmentResponse>("Service", "CreateAssignment", Assignment(session));
            Assert.Empty(response.Errors);
            Assert.True(response.AssignmentId > 0);
            // The new job must belong to customer 1 and company 1 and have EnableAgitoTranslate
            // set.
            Assert.Equal("user guide", Db.Scalar("select Description from CustomerJobs where JobID = @p0 and CustomerID = 1 and CompanyID = 1 and EnableAgitoTranslate = 1", response.AssignmentId));
            // The uploaded file is linked to the job as Type 0, and its id is the single id
            // returned.
            Assert.Equal(response.FileIds.Single(), Db.Scalar("select FileID from JobFiles where JobID = @p0 and Type = 0", response.AssignmentId));
            Assert.False(Directory.Exists(TempStorage + session));
            // With files attached, no sub-jobs are linked through FSJobID. Compare the
            // full-service case below.
            Assert.Equal(0L, Convert.ToInt64(Db.Scalar("select count(*) from CustomerJobs where FSJobID = @p0", response.AssignmentId)));
        }

        [Fact]
        public void CreateAssignmentWithoutFilesForFullServiceAddsTheTemplatesJobs()
        {
            // Uses a different user from the default one, with no uploads, so no files are
            // attached.
            CreateAssignmentRequest request = Assignment(Login("carol"));
            request.IsFullService = true;
            request.CompanyId = 1;
            CreateAssignmentResponse response = Soap.Call<CreateAssignmentResponse>("Service", "CreateAssignment", request);
            Assert.Empty(response.Errors);
            Assert.Null(response.FileIds);
            Assert.Equal(0L, Convert.ToInt64(Db.Scalar("select count(*) from JobFiles where JobID = @p0", response.AssignmentId)));
            // Each sub-job is encoded as SubTypeId:source>target, in JobID order. The full-service
            // template must add subtype 2 from language 1 to 2 and subtype 3 from 2 back to 1.
            Assert.Equal("2:1>2,3:2>1", Db.Scalar("select group_concat(concat(SubTypeId, ':', SourceLanguageID, '>', TargetLanguageID) order by JobID) from CustomerJobs where FSJobID = @p0", response.AssignmentId));
            // The CompanyId from the request is stored on the main job.
            Assert.Equal(1, Db.Scalar("select CompanyID from CustomerJobs where JobID = @p0", response.AssignmentId));
        }

        [Fact]
        public void ConcurrentCreateAssignmentsEachGetTheirOwnOrder()
        {
            string session = Login();
            int[] ids = new int[8];
            // The degree of parallelism equals the number of calls, so all eight can overlap. Each
            // writes only its own slot, which needs no locking.
            System.Threading.Tasks.Parallel.For(0, ids.Length, new System.Threading.Tasks.ParallelOptions { MaxDegreeOfParallelism = ids.Length }, i =>
            {
                CreateAssignmentRequest request = Assignment(session);
                request.Description = "parallel " + i;
                ids[i] = Soap.Call<CreateAssignmentResponse>("Service", "CreateAssignment", request).AssignmentId;
            });
            // Each returned id must point at the row with its own description, so ids are neither
            // shared nor swapped between concurrent calls.
            for (int i = 0; i < ids.Length; i++)
                Assert.Equal("parallel " + i, Db.Scalar("select Description from CustomerJobs where JobID = @p0", ids[i]));
        }

        [Fact]
        public void CreateProjectGroupsJobsAndReusesAnExistingProject()
        {
            string session = Login();
            CreateProjectResponse created = Soap.Call<CreateProjectResponse>("Service", "CreateProject", new CreateProjectRequest { SessionId = session, Name = "Spring", Description = "catalogue", Jobs = new[] { 103 } });
            Assert.True(created.ProjectID > 0);
            Assert.Equal(created.ProjectID, Db.Scalar("select ProjectId from CustomerJobs where JobID = 103"));
            // Job 103 already belongs to a project, so a second call with a new name must return
            // that project's id instead of creating another.
            CreateProjectResponse again = Soap.Call<CreateProjectResponse>("Service", "CreateProject", new CreateProjectRequest { SessionId = session, Name = "Other", Description = "x", Jobs = new[] { 103 } });
            Assert.Equal(created.ProjectID, again.ProjectID);
        }

        [Fact]
        public void GetProjectsDataListsFinishedProjectsOnly()
        {
            string result = Soap.Call<GetProjectsDataResponse>("Service", "GetProjectsData", new GetProjectsDataRequest { SessionId = Login() }).Result;
            // Project 10 is expected to be finished and is listed with its assignment. Project 11
            // must not appear at all.
            Assert.Contains("<project id=\"10\"><assignment id=\"101\"/></project>", result);
            Assert.DoesNotContain("id=\"11\"", result);
        }

        [Fact]
        public void GetStatusesOfTheApiCustomersJobsInThePeriod()
        {
            GetStatusesRequest request = new GetStatusesRequest { SessionId = Login(), APICustomerID = ApiCustomer, StartDate = new DateTime(2026, 1, 1), EndDate = new DateTime(2026, 1, 31) };
            // Only job 100 belongs to this API customer within the given period.
            Assert.Equal("<statuses><assignment id=\"100\" status=\"Finished\"/></statuses>", Soap.Call<GetStatusesResponse>("Service", "GetStatuses", request).Result);
        }

        [Fact]
        public void ProjectSynchronizedTakesTheProjectOutOfTheSync()
        {
            string session = Login();
            // Project 12 is listed before the sync call, then Done is set and it drops out of the
            // list.
            Assert.Contains("<project id=\"12\">", Soap.Call<GetProjectsDataResponse>("Service", "GetProjectsData", new GetProjectsDataRequest { SessionId = session }).Result);
            Soap.Call<ProjectSynchronizedResponse>("Service", "ProjectSynchronized", new ProjectSynchronizedRequest { SessionId = session, ProjectID = 12 });
            Assert.Equal(true, Db.Scalar("select Done from Projects where ProjectID = 12"));
            Assert.DoesNotContain("<project id=\"12\">", Soap.Call<GetProjectsDataResponse>("Service", "GetProjectsData", new GetProjectsDataRequest { SessionId = session }).Result);
        }

        [Fact]
        public void GetTranslatedDataListsTheDeliveredFilesOfTheUsersJob()
        {
            GARRETEC.API.Entity.File[] files = Soap.Call<GetTranslatedDataResponse>("Service", "GetTranslatedData", new GetTranslatedDataRequest { SessionId = Login(), OrderId = 100 }).Files;
            Assert.Equal("501 manual_de.docx", files.Single().FileId + " " + files.Single().FileName);
            // Another user asking for the same order gets an empty list, not an error.
            Assert.Empty(Soap.Call<GetTranslatedDataResponse>("Service", "GetTranslatedData", new GetTranslatedDataRequest { SessionId = Login("bob"), OrderId = 100 }).Files);
        }

        [Fact]
        public void DownloadFileSendsTheStoredFileInChunks()
        {
            string session = Login();
            // 150000 bytes, with values cycling modulo 251, so a chunk that is misplaced or
            // repeated changes the joined result.
            byte[] data = Enumerable.Range(0, 150000).Select(i => (byte)(i % 251)).ToArray();
            Upload(session, "big.bin", data);
            // UploadSource moves the uploaded file into storage under job 103 and returns the
            // stored file's id.
            int fileId = Soap.Call<UploadSourceResponse>("InternalService", "UploadSource", new UploadSourceRequest { SessionId = session, FileName = "big.bin", JobId = 103 }).FileId;
            // A fresh session does the download, so the final folder check concerns a session that
            // only downloaded.
            session = Login();

            DownloadFileResponse first = Soap.Call<DownloadFileResponse>("Service", "DownloadFile", new DownloadFileRequest { SessionId = session, FileID = fileId });
            // Downloaded is a cumulative offset that is fed back in to get the next chunk.
            DownloadFileResponse middle = Soap.Call<DownloadFileResponse>("Service", "DownloadFile", new DownloadFileRequest { SessionId = session, FileID = fileId, Downloaded = first.Downloaded });
            DownloadFileResponse last = Soap.Call<DownloadFileResponse>("Service", "DownloadFile", new DownloadFileRequest { SessionId = session, FileID = fileId, Downloaded = middle.Downloaded });
            // Chunks are 65536 bytes: 65536, then 131072, then the last 18928 bytes bring the
            // total to 150000.
            Assert.Equal(new long[] { 65536, 131072, 150000 }, new[] { first.Downloaded, middle.Downloaded, last.Downloaded });
            Assert.Equal(150000, last.FileSize);
            Assert.Equal(data, first.Data.Concat(middle.Data).Concat(last.Data).ToArray());
            Assert.False(Directory.Exists(TempStorage + session));
        }

        [Fact]
        public void AutheticateAppliesTheRoleRulesAndFallsBackToTheBackOffice()
        {
            // Session ids with these prefixes stand for seeded website or back-office sessions. A
            // customer gets TranslationAgent access but not AgitoTranslate, and a supplier the
            // reverse.
            UserProfile customer = Soap.Call<AutheticateResponse>("Service", "Autheticate", new AutheticateRequest { SessionID = "fe-customer" }).Profile;
            Assert.Equal("alice 1031 True False", string.Join(" ", customer.UserName, customer.UserLCID, customer.IsHasAccessToTranslationAgent, customer.IsHasAccessToAgitoTranslate));
            UserProfile supplier = Soap.Call<AutheticateResponse>("Service", "Autheticate", new AutheticateRequest { SessionID = "fe-supplier" }).Profile;
            Assert.Equal("bob 1033 False True", string.Join(" ", supplier.UserName, supplier.UserLCID, supplier.IsHasAccessToTranslationAgent, supplier.IsHasAccessToAgitoTranslate));
            UserProfile staff = Soap.Call<AutheticateResponse>("Service", "Autheticate", new AutheticateRequest { SessionID = "bms-staff" }).Profile;
            Assert.Equal("jdoe 1036", staff.UserName + " " + staff.UserLCID);
            // An expired session gives a null Profile, not an error.
            Assert.Null(Soap.Call<AutheticateResponse>("Service", "Autheticate", new AutheticateRequest { SessionID = "fe-expired" }).Profile);
        }

        [Fact]
        public void GetProfileOfAWebsiteOrBackOfficeUser()
        {
            Assert.Equal("alice@acme.test", Soap.Call<GetProfileResponse>("Service", "GetProfile", new GetProfileRequest { UserName = "alice" }).Profile.Email);
            Assert.Equal(7, Soap.Call<GetProfileResponse>("Service", "GetProfile", new GetProfileRequest { UserName = "jdoe" }).Profile.UserId);
            // An unknown user name also gives a null Profile.
            Assert.Null(Soap.Call<GetProfileResponse>("Service", "GetProfile", new GetProfileRequest { UserName = "nobody" }).Profile);
        }

        [Fact]
        public void GetFileNameByID()
        {
            GetFileNameResponse response = Soap.Call<GetFileNameResponse>("Service", "GetFileNameByID", new GetFileNameRequest { SessionId = Login(), FileID = 501 });
            Assert.Equal("manual_de.docx", response.FileName);
        }

        [Fact]
        public void GetAssignmentPrice()
        {
            GetAssignmentPriceResponse response = Soap.Call<GetAssignmentPriceResponse>("Service", "GetAssignmentPrice", new GetAssignmentPriceRequest { SessionId = Login(), AssignmentId = 100 });
            // Invariant culture keeps the decimal point as a dot, so the comparison does not
            // depend on the machine's culture.
            Assert.Equal("USD 120.5", response.Currency + " " + response.Price.ToString(System.Globalization.CultureInfo.InvariantCulture));
        }

        [Fact]
        public void GetTermsFindsTheCompanysTermsInTheTextIgnoringCase()
        {
            GetTermsRequest request = new GetTermsRequest { SessionId = Login(), Term = "Please sign the CONTRACT before delivery.", SourceLanguageId = 1, TargetLanguageId = 2 };
            TermTranslation[] found = Soap.Call<GetTermsResponse>("Service", "GetTerms", request).TermTranslations.ToArray();
            // The uppercase word in the text still matches the lowercase term, and matches come
            // back in the order they appear in the text.
            Assert.Equal("contract Vertrag, delivery Lieferung", string.Join(", ", found.Select(t => t.SourceTerm.Value + " " + t.TargetTerm.Value)));
            Assert.Equal("Vertrag German True, Lieferung German False", string.Join(", ", found.Select(t => t.TargetTerm.Value + " " + t.TargetTerm.Language.LanguageName + " " + t.TargetTerm.IsValid)));
            request.Term = "nothing to see";
            Assert.Empty(Soap.Call<GetTermsResponse>("Service", "GetTerms", request).TermTranslations);
        }

        [Fact]
        public void GetTermsListByIdsListSkipsUnknownIds()
        {
            GetTermsListByIdsListRequest request = new GetTermsListByIdsListRequest(new System.Collections.Generic.List<int> { 1, 4, 999 });
            Term[] terms = Soap.Call<GetTermsListByIdsListResponse>("Service", "GetTermsListByIdsList", request).Terms.ToArray();
            // Id 999 is skipped with no error. Term 4 has an empty Note, which produces the double
            // space.
            Assert.Equal("contract English legal True,Rechnung German  False", string.Join(",", terms.Select(t => t.Value + " " + t.Language.LanguageName + " " + t.Note + " " + t.IsApproved)));
        }
    }
}
