using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Runtime.Serialization;
using GARRETEC.DB;

namespace GARRETEC.API.Entity
{
    /// <summary>
    /// A term of a company's glossary with its translation: two terms of one family.
    /// </summary>
    [Serializable]
    [DataContract]
    public class TermTranslation
    {
        private Term sourceTerm;
        private Term targetTerm;

        [DataMember]
        public Term SourceTerm
        {
            get { return sourceTerm; }
            set { sourceTerm = value; }
        }

        [DataMember]
        public Term TargetTerm
        {
            get { return targetTerm; }
            set { targetTerm = value; }
        }

        public static List<TermTranslation> GetTermTranslations(int companyId, int sourceLanguageId, int targetLanguageId)
        {
            List<TermTranslation> result = new List<TermTranslation>();
            DBProvider db = new DBProvider();
            DataTable dt = db.ExecuteSelect("bms_API_spGetTermTranslations", CommandType.StoredProcedure,
                new SqlParameter("@CompanyID", companyId),
                new SqlParameter("@SourceLanguageID", sourceLanguageId),
                new SqlParameter("@TargetLanguageID", targetLanguageId));
            foreach (DataRow row in dt.Rows)
            {
                TermTranslation translation = new TermTranslation();
                translation.SourceTerm = new Term();
                translation.SourceTerm.ID = (int)row["SourceID"];
                translation.SourceTerm.GroupID = (int)row["GroupID"];
                translation.SourceTerm.Value = (string)row["SourceTerm"];
                translation.TargetTerm = new Term();
                translation.TargetTerm.ID = (int)row["TargetID"];
                translation.TargetTerm.GroupID = (int)row["GroupID"];
                translation.TargetTerm.Value = (string)row["TargetTerm"];
                result.Add(translation);
            }
            return result;
        }
    }
}
