/*
 * Integration tests for the internal SOAP endpoint. Each test opens a session with Login, calls
 * one web method through Soap.Call and checks the answer, database rows read with Db.Scalar, or
 * files the service left on disk. File-based tests first place a file in the session's temporary
 * storage with Upload and then name it in the call under test. Many assertions expect jobs, terms,
 * files and ids already present in the database, which the tests read but do not create.
 */
using System;
using System.Collections.Generic;
using System.IO;
using File = System.IO.File;
using System.Linq;
using System.Text;
using GARRETEC.API.Actions.CreateSession;
using GARRETEC.API.Entity;
using GARRETEC.API.InternalActions;
using GARRETEC.API.InternalActions.AddTerms;
using GARRETEC.API.InternalActions.GetAssignmentInfo;
using GARRETEC.API.InternalActions.GetAssignmentStatus;
using GARRETEC.API.InternalActions.GetTermTranslations;
using GARRETEC.API.InternalActions.TermFamily;
using Xunit;
using static GARRETEC.API.Tests.ServiceTests;

namespace GARRETEC.API.Tests
{
    /// <summary>
    /// The jobs that only the internal endpoint offers, each called through the running service.
    /// </summary>
    public class InternalServiceTests
    {
        /// <summary>
        /// Fixes the endpoint to InternalService so tests pass only the method name; the one
        /// CreateAssignment call goes to the Service endpoint through Soap directly.
        /// </summary>
        static T Call<T>(string method, object request)
        {
            return Soap.Call<T>("InternalService", method, request);
        }

        [Fact]
        public void UploadDeliveryStoresTheFileAndReplacesADeliveryOfTheSameName()
        {
            string session = Login();
            Upload(session, "report.pdf", new byte[] { 1, 2 });
            // The same name is delivered twice for job 103. The first Guid must match its Files
            // row, and the job's Type 1 JobFiles row must point at the second file id, so the
            // second delivery replaced the first.
            UploadDeliveryResponse first = Call<UploadDeliveryResponse>("UploadDelivery", new UploadDeliveryRequest { SessionId = session, FileName = "report.pdf", JobId = 103 });
            UploadDeliveryResponse second = Call<UploadDeliveryResponse>("UploadDelivery", new UploadDeliveryRequest { SessionId = session, FileName = "report.pdf", JobId = 103 });
            Assert.Equal(first.GuidFileId, Db.Scalar("select Guid from Files where Id = @p0", first.FileId));
            Assert.Equal(second.FileId, Db.Scalar("select FileID from JobFiles where JobID = 103 and Type = 1"));
            // The stored copy is read back from the files folder by the second file id and must
            // hold the uploaded bytes.
            Assert.Equal(new byte[] { 1, 2 }, File.ReadAllBytes("/tmp/garretec-api/files/" + second.FileId));
        }

        [Fact]
        public void StartUploadFileDeletesAnEarlierUploadOfTheFile()
        {
            string session = Login();
            Upload(session, "part.txt", new byte[] { 1, 2, 3 });
            Assert.Empty(Call<StartUploadFileResponse>("StartUploadFile", new StartUploadFileRequest { SessionId = session, Filename = "part.txt" }).Errors);
            // StartUploadFile must remove the earlier three-byte part.txt from the session folder.
            Assert.False(File.Exists(TempStorage + session + "/part.txt"));
            // A new one-byte upload must report UploadedSize 1 rather than 4, showing it started
            // empty instead of appending to the earlier three bytes.
            Assert.Equal(1, Upload(session, "part.txt", new byte[] { 4 }).UploadedSize);
        }

        [Fact]
        public void UploadSourceAttachesTheFileToTheJobAndRefusesNamesOutsideTheSessionFolder()
        {
            string session = Login();
            Upload(session, "src.txt", new byte[] { 7 });
            UploadSourceResponse response = Call<UploadSourceResponse>("UploadSource", new UploadSourceRequest { SessionId = session, FileName = "src.txt", JobId = 102 });
            Assert.Equal(response.FileId, Db.Scalar("select FileID from JobFiles where JobID = 102 and Type = 0"));
            // "../src.txt" points outside the session folder; the service must answer with FileId
            // 0 and exactly one error.
            UploadSourceResponse refused = Call<UploadSourceResponse>("UploadSource", new UploadSourceRequest { SessionId = session, FileName = "../src.txt", JobId = 102 });
            Assert.Equal(0, refused.FileId);
            Assert.Single(refused.Errors);
        }

        [Fact]
        public void SyncronizeTMXRegistersTheMemoryAndCallsTheTMService()
        {
            string session = Login();
            // The memory holds two tu elements, which is why the TMDatabases row is looked up with
            // TUCount 2.
            string tmx = "<tmx version=\"1.4\"><body><tu><tuv xml:lang=\"en\"><seg>a</seg></tuv></tu><tu><tuv xml:lang=\"en\"><seg>b</seg></tuv></tu></body></tmx>";
            Upload(session, "memory.tmx", Encoding.UTF8.GetBytes(tmx));
            Assert.Empty(Call<SynchronizeTMXResponse>("SyncronizeTMX", new SynchronizeTMXRequest { SessionId = session, JobId = 102, FileName = "memory.tmx" }).Errors);
            object databaseId = Db.Scalar("select ID from TMDatabases where TUCount = 2 and SourceLanguageID = 3 and TargetLanguageID = 4 and CompanyID = 1");
            Assert.NotNull(Db.Scalar("select FileID from TMXFiles where DatabaseID = @p0", databaseId));
            // The log line must carry the same values 1, 3 and 4 that the TMDatabases query
            // filters on.
            Assert.Contains("SynchronizeTMXToMemoQ 1 3 4", File.ReadAllText("/tmp/garretec-api/logs/tmservice.log"));
        }

        [Fact]
        public void GetAssignmentStatus()
        {
            // Job 100 is expected to report the status text Finished.
            Assert.Equal("Finished", Call<GetAssignmentStatusResponse>("GetAssignmentStatus", new GetAssignmentStatusRequest { SessionId = Login(), JobID = 100 }).Status);
        }

        [Fact]
        public void GetAssignmentInfoOfAFollowUpJobAndOfAnUnknownOne()
        {
            CreateAssignmentRequest request = Assignment(Login());
            request.IsFullService = true;
            // Creating a full-service order is expected to add CustomerJobs rows whose FSJobID is
            // the order; the smallest of their JobIDs is taken as the follow-up.
            int order = Soap.Call<CreateAssignmentResponse>("Service", "CreateAssignment", request).AssignmentId;
            int followUp = (int)Db.Scalar("select min(JobID) from CustomerJobs where FSJobID = @p0", order);

            AssignmentInfo info = Call<GetAssignmentInfoResponse>("GetAssignmentInfo", new GetAssignmentInfoRequest { SessionId = Login(), AssignmentId = followUp }).AssignmentInfo;
            Assert.Equal(order, info.ParentJobId);
            // The follow-up's info must name the order as parent and list two consecutive job ids,
            // followUp and followUp + 1.
            Assert.Equal(new[] { followUp, followUp + 1 }, info.Jobs);
            // Three values are joined into one string so a single assertion checks them: company
            // 1, the first flag on and the second off.
            Assert.Equal("1 True False", info.CompanyId + " " + info.EnableAgitoTranslate + " " + info.EnforceAgitoTranslate);

            Assert.Equal("manual.docx", Call<GetAssignmentInfoResponse>("GetAssignmentInfo", new GetAssignmentInfoRequest { SessionId = Login(), AssignmentId = 100 }).AssignmentInfo.Files.Single().FileName);
            // Unknown id 99999 must give exactly one error, with the WrongAssignmentId code.
            Error error = Call<GetAssignmentInfoResponse>("GetAssignmentInfo", new GetAssignmentInfoRequest { SessionId = Login(), AssignmentId = 99999 }).Errors.Single();
            Assert.Equal(ErrorCodes.WrongAssignmentId, error.Code);
        }

        [Fact]
        public void GetTermTranslationsOfTheCompanyAndLanguagePair()
        {
            GetTermTranslationsRequest request = new GetTermTranslationsRequest { SessionId = Login(), CompanyId = 1, SourceLanguageId = 1, TargetLanguageId = 2 };
            List<TermTranslation> translations = Call<GetTermTranslationsResponse>("GetTermTranslations", request).TermTranslations;
            // Both sides are sorted, so the order in which the service returns translations does
            // not matter. Each pair is rendered as source=target.
            Assert.Equal(new[] { "contract=Vertrag", "invoice=Rechnung", "delivery=Lieferung" }.OrderBy(s => s), translations.Select(t => t.SourceTerm.Value + "=" + t.TargetTerm.Value).OrderBy(s => s));
            // First and Last come from the unsorted list, so these checks rely on the service
            // returning the contract pair first and the delivery pair last.
            Term valid = translations.First().SourceTerm, invalid = translations.Last().TargetTerm;
            Assert.Equal("contract English True True legal", valid.Value + " " + valid.Language.LanguageName + " " + valid.IsValid + " " + valid.IsApproved + " " + valid.Note);
            Assert.Equal("Lieferung German False", invalid.Value + " " + invalid.Language.LanguageName + " " + invalid.IsValid);
        }

        [Fact]
        public void AddTermsStoresTheTermsAsOneNewFamily()
        {
            List<Term> terms = new List<Term>
            {
                new Term { Value = "order", Language = new Language(1, "English"), IsValid = true },
                new Term { Value = "Bestellung", Language = new Language(2, "German"), IsValid = true }
            };
            Assert.Empty(Call<AddTermsResponse>("AddTerms", new AddTermsRequest { SessionId = Login(), CompanyID = 2, TermsList = terms }).Errors);
            // The family is found through the new term "order". Its TermFamilies row must carry
            // company 2, and its terms in ID order must be exactly order then Bestellung, so both
            // terms landed in one family.
            object family = Db.Scalar("select GroupID from Terms where Term = 'order'");
            Assert.Equal(2, Db.Scalar("select CompanyID from TermFamilies where GroupID = @p0", family));
            Assert.Equal("order,Bestellung", Db.Scalar("select group_concat(Term order by ID) from Terms where GroupID = @p0", family));
        }

        [Fact]
        public void GetTermFamilyByTermId()
        {
            GetTermFamilyResponse family = Call<GetTermFamilyResponse>("GetTermFamilyByTermId", new GetTermFamilyRequest { SessionId = Login(), TermId = 3 });
            // Term 3 is expected in family 2, whose terms come back as invoice then Rechnung in
            // that order.
            Assert.Equal(2, family.TermFamilyId);
            Assert.Equal(new[] { "invoice", "Rechnung" }, family.TermsInFamily.Select(t => t.Value));
        }

        [Fact]
        public void UpdateTermFamilyUpdatesAddsAndDeletesEmptyTerms()
        {
            List<Term> family = new List<Term>
            {
                new Term { ID = 9, GroupID = 5, Value = "shipment", Language = new Language(1, ""), IsValid = true },
                new Term { ID = 10, GroupID = 5, Value = "", Language = new Language(2, "") },
                new Term { ID = -1, GroupID = 5, Value = "livraison", Language = new Language(3, ""), IsValid = true }
            };
            // Term 9 gets a new value, and term 10 with an empty Value must be deleted and
            // reported in DeletedIDs. The entry with ID -1 is expected to be added, leaving group
            // 5 as shipment then livraison in ID order.
            UpdateTermFamilyResponse response = Call<UpdateTermFamilyResponse>("UpdateTermFamily", new UpdateTermFamilyRequest { SessionId = Login(), TermFamilysList = family });
            Assert.Equal(new[] { 10 }, response.DeletedIDs);
            Assert.Equal("shipment,livraison", Db.Scalar("select group_concat(Term order by ID) from Terms where GroupID = 5"));
        }

        [Fact]
        public void DownloadFileByGuidInOneChunk()
        {
            string session = Login();
            Upload(session, "small.txt", new byte[] { 3, 1, 4 });
            // Delivering small.txt for job 104 yields the Guid used for the download.
            Guid guid = Call<UploadDeliveryResponse>("UploadDelivery", new UploadDeliveryRequest { SessionId = session, FileName = "small.txt", JobId = 104 }).GuidFileId;
            DownloadFileByGuidResponse response = Call<DownloadFileByGuidResponse>("DownloadFileByGuid", new DownloadFileByGuidRequest { SessionId = session, FileGUID = guid });
            Assert.Equal(new byte[] { 3, 1, 4 }, response.Data);
            // All three bytes come back in one response and Downloaded counts them, so no second
            // chunk is needed.
            Assert.Equal(3, response.Downloaded);
            // The session copy must still exist after the delivery and the download.
            Assert.True(File.Exists(TempStorage + session + "/small.txt"));
        }

        [Fact]
        public void GetFileNameByGuidID()
        {
            GetFileNameByGuidRequest request = new GetFileNameByGuidRequest { SessionId = Login(), FileGUID = new Guid("aaaaaaaa-0000-4000-8000-000000000500") };
            // The fixed Guid is expected to name the same file that GetAssignmentInfo lists for
            // assignment 100.
            Assert.Equal("manual.docx", Call<GetFileNameByGuidResponse>("GetFileNameByGuidID", request).FileName);
        }

        [Fact]
        public void GetClientLanguagesFromTheCompanysJobs()
        {
            GetClientLanguagesResponse response = Call<GetClientLanguagesResponse>("GetClientLanguages", new GetClientLanguagesRequest { SessionId = Login(), CompanyID = 2 });
            // Company 2's jobs are expected to give sources 3 and 5 and targets 4 and 6, in
            // exactly that order.
            Assert.Equal(new[] { 3, 5 }, response.SourceLanguages);
            Assert.Equal(new[] { 4, 6 }, response.TargetLanguages);
        }

        [Fact]
        public void CreateSessionOpensASession()
        {
            // Credentials go straight to CreateSession instead of through Login; the returned id
            // must then be accepted by GetLanguages without errors.
            string session = Call<CreateSessionResponse>("CreateSession", new CreateSessionRequest { UserName = "bob", UserPassword = "secret" }).SessionID;
            Assert.Empty(Call<GetLanguagesResponse>("GetLanguages", new GetLanguagesRequest { SessionId = session }).Errors);
        }
    }
}
