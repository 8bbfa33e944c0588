/*
 * Holds assignment data as plain settable properties with no checks or logic of its own. The
 * parameterized constructor fills every scalar and flag through the property setters but leaves
 * Files and Jobs unset, so callers must assign those arrays separately. Unlike
 * GetFileNameResponse, it carries no serialization attributes.
 */
using GARRETEC.API.Entity;

namespace GARRETEC.API.InternalActions.GetAssignmentInfo
{
    public class AssignmentInfo
    {
        /// <summary>
        /// Array of File entities; null until assigned, since neither constructor sets it.
        /// </summary>
        private File[] files;

        public File[] Files
        {
            get { return files; }
            set { files = value; }
        }

        private int id;
        private int companyId;

        private int sourceLanguageId;
        private int targetLanguageId;

        private int parentJobId;
        private int jobType;

        /// <summary>
        /// Job ids kept as a bare int array; null unless a caller sets Jobs.
        /// </summary>
        private int[] jobs;

        public int Id
        {
            get { return id; }
            set { id = value; }
        }

        public int CompanyId
        {
            get { return companyId; }
            set { companyId = value; }
        }

        public int SourceLanguageId
        {
            get { return sourceLanguageId; }
            set { sourceLanguageId = value; }
        }

        public int TargetLanguageId
        {
            get { return targetLanguageId; }
            set { targetLanguageId = value; }
        }

        public int ParentJobId
        {
            get { return parentJobId; }
            set { parentJobId = value; }
        }

        public int JobType
        {
            get { return jobType; }
            set { jobType = value; }
        }

        public int[] Jobs
        {
            get { return jobs; }
            set { jobs = value; }
        }

        private int status;

        public int Status
        {
            get { return status; }
            set { status = value; }
        }

        private bool enableAgitoTranslate;

        public bool EnableAgitoTranslate
        {
            get { return enableAgitoTranslate; }
            set { enableAgitoTranslate = value; }
        }

        private bool enforceAgitoTranslate;

        public bool EnforceAgitoTranslate
        {
            get { return enforceAgitoTranslate; }
            set { enforceAgitoTranslate = value; }
        }

        /// <summary>
        /// Leaves every int at 0, both flags false and both arrays null, for callers that fill
        /// properties one by one.
        /// </summary>
        public AssignmentInfo()
        {

        }

        /// <summary>
        /// Parameter order matters because most arguments are ints: swapping, say, sourceLanguageId
        /// and targetLanguageId compiles without error and silently reverses the pair.
        /// </summary>
        public AssignmentInfo(int id, int companyId, int sourceLanguageId, int targetLanguageId, int parentJobId, int jobType, int status, bool enableAgitoTranslate, bool enforceAgitoTranslate)
        {
            Id = id;
            CompanyId = companyId;

            SourceLanguageId = sourceLanguageId;
            TargetLanguageId = targetLanguageId;

            ParentJobId = parentJobId;
            JobType = jobType;

            Status = status;

            EnableAgitoTranslate = enableAgitoTranslate;
            EnforceAgitoTranslate = enforceAgitoTranslate;
        }
    }
}
