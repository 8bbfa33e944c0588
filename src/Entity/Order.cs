/*
 * Maps one job row between object and database. The properties hold the row's values, Save sends
 * them to a save procedure and takes back an id, GetOrder and the private ReadOrder build an
 * instance from one result row, and GetChildrenJobs lists the job ids linked to a parent.
 * FeePercent is not stored, and every read of it runs a procedure. GetFullServiceStandardJobs
 * reads FullServiceStandardId and both language ids and appends one entry per returned row to five
 * parallel lists, so those values must be set before it runs. Every database call creates its own
 * DBProvider.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using GARRETEC.DB;
using System.Collections;
using GARRETEC.FSEIntegration;

namespace GARRETEC.API.Entity
{
    public class Order
    {
        #region fields
        /// <summary>
        /// Starts at -1 and is sent unchanged to the standard-jobs procedure unless a caller sets
        /// it first.
        /// </summary>
        private int fullServiceStandardId = -1;

        private int id;
        private int parentJobId;
        private int subTypeId;
        private int primaryWorkAreaId;
        private int economyProductId;
        private int companyId;
        private int fullservicecompanyId;
        private int customerId;
        private int accountId;
        private int wordCount;
        private int sourceLanguageId;
        private int targetLanguageId;
        private int textTypeId;
        private int status;    

        private String description;
        private String comment;
        private String partnerGuid;
        private String invoiceText;
        private String referenceNumber;
        private bool sendOffer;
        private bool advertising;
        private bool offset;
        private bool lWFullService;
        private bool enableAgitoTranslate;
        private bool enforceAgitoTranslate;
        private DateTime deliveryDate;

        /// <summary>
        /// GetFullServiceStandardJobs fills these five lists together, one entry per result row, so
        /// index i in each list describes the same job. The property setters swap in whole lists,
        /// and the filler adds to whichever list is current when it is called.
        /// </summary>
        private ArrayList jobSubTypes = new ArrayList();
        private ArrayList jobSourceLanguageId = new ArrayList();
        private ArrayList jobTargetLanguageId = new ArrayList();
        private ArrayList tradosTM = new ArrayList();
        private ArrayList tradosMultiTerm = new ArrayList();
        #endregion

        #region Public Properties

        public int Id
        {
            get { return id; }
            set { id = value; }
	    }

        public int ParentJobId
        {
            get { return parentJobId; }
            set { parentJobId = value; }
        }

        public String Description
        {
            get { return description; }
            set { description = value; }
	    }

        public String PartnerGuid
        {
            get { return partnerGuid; }
            set { partnerGuid = value; }
        }

        public bool SendOffer
        {
            get { return sendOffer; }
            set { sendOffer = value; }
        }

        public bool EnableAgitoTranslate
        {
            get { return enableAgitoTranslate; }
            set { enableAgitoTranslate = value; }
        }

        public bool EnforceAgitoTranslate
        {
            get { return enforceAgitoTranslate; }
            set { enforceAgitoTranslate = value; }
        }

        public bool Advertising
        {
            get { return advertising; }
            set { advertising = value; }
        }

        public bool Offset
        {
            get { return offset; }
            set { offset = value; }
        }

        public String Comment
        {
            get { return comment; }
            set { comment = value; }
        }

        public String ReferenceNumber
        {
            get { return referenceNumber; }
            set { referenceNumber = value; }
        }

        public bool LWFullService
        {
            get { return lWFullService; }
            set { lWFullService = value; }
        }

        public int SubTypeId
        {
            get { return subTypeId; }
            set { subTypeId = value; }
        }

        public int PrimaryWorkAreaId
        {
            get { return primaryWorkAreaId; }
            set { primaryWorkAreaId = value; }
        }

        public int EconomyProductId
        {
            get { return economyProductId; }
            set { economyProductId = value; }
        }

        public int CompanyId
        {
            get { return companyId; }
            set { companyId = value; }
        }

        public int FullServiceCompanyId
        {
            get { return fullservicecompanyId; }
            set { fullservicecompanyId = value; }
        }

        public int CustomerId
        {
            get { return customerId; }
            set { customerId = value; }
        }

        public ArrayList JobSubTypes
        {
            get { return jobSubTypes; }
            set { jobSubTypes = value; }
        }

        public int FullServiceStandardId
        {
            get { return fullServiceStandardId; }
            set { fullServiceStandardId = value; }
        }

        public int AccountId
        {
            get { return accountId; }
            set { accountId = value; }
        }

        public int WordCount
        {
            get { return wordCount; }
            set { wordCount = value; }
        }

        public int TextTypeId
        {
            get { return textTypeId; }
            set { textTypeId = value; }
        }

        public int Status
        {
            get { return status; }
            set { status = value; }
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

        public String InvoiceText
        {
            get { return invoiceText; }
            set { invoiceText = value; }
        }

        public DateTime DeliveryDate
        {
            get { return deliveryDate; }
            set { deliveryDate = value; }
        }


        public ArrayList TradosTm
        {
            get { return tradosTM; }
            set { tradosTM = value; }
        }

        public ArrayList TradosMultiTerm
        {
            get { return tradosMultiTerm; }
            set { tradosMultiTerm = value; }
        }

        public ArrayList JobSourceLanguageId
        {
            get { return jobSourceLanguageId; }
            set { jobSourceLanguageId = value; }
        }

        public ArrayList JobTargetLanguageId
        {
            get { return jobTargetLanguageId; }
            set { jobTargetLanguageId = value; }
        }

        /// <summary>
        /// Computed on every read rather than cached, so each access, including the one made while
        /// Save builds its parameters, is a separate stored-procedure call; only WordCount affects
        /// the request.
        /// </summary>
        public double FeePercent
        {
            get
            {
                DBProvider db = new DBProvider();

                SqlParameter feePercent = new SqlParameter("@feePercent", SqlDbType.Float);
                feePercent.Direction = ParameterDirection.Output;
                SqlParameter mode = new SqlParameter("@mode", SqlDbType.Int);
                // Mode 1 for 5000 words or more, mode 2 otherwise: 4999 words send 2, 5000 words
                // send 1.
                mode.Value = (this.WordCount >= 5000) ? 1 : 2;

                SqlParameter[] sqlParams = { 
                feePercent, 
                mode
			                                                };

                db.ExecuteNonQuery("bms_API_spGetOrderFeePercent", CommandType.StoredProcedure, sqlParams);

                // The procedure fills the output parameter; the unboxing cast expects a double
                // (SQL Float) value there.
                return (double)feePercent.Value;

            }
        }

        #endregion

        /// <summary>
        /// Saves the order through bms_API_spSaveOrder after first running the fee procedure
        /// through FeePercent, then writes the id the procedure hands back into Id.
        /// </summary>
        public void Save()
        {
            DBProvider db = new DBProvider();

            // Marked as output, so after execution its Value holds what the procedure returned,
            // which is then copied into Id.
            SqlParameter orderIdParam = new SqlParameter("@orderId", this.Id);
            orderIdParam.Direction = ParameterDirection.Output;

            object economyProductId;

            // Zero or negative product ids are sent as database NULL, so 0 and -3 both send NULL
            // while 7 sends 7.
            if (this.EconomyProductId > 0)
            {
                economyProductId = this.EconomyProductId;
            }
            else
            {
                economyProductId = DBNull.Value;                
            }

            

            // Parameters are matched by name. Reading FeePercent inside this list triggers its own
            // database call before the save procedure runs.
            SqlParameter[] sqlParams = { 
                                                    orderIdParam, 
                                                    new SqlParameter("@SubTypeId", this.SubTypeId),
                                                    new SqlParameter("@AccountId", this.AccountId),
                                                    new SqlParameter("@PrimaryWorkAreaId", this.PrimaryWorkAreaId),
                                                    new SqlParameter("@Reference", this.ReferenceNumber),
													new SqlParameter("@EconomyProductId", economyProductId),
                                                    new SqlParameter("@CompanyId", this.CompanyId),
                                                    new SqlParameter("@CustomerId", this.CustomerId),
                                                    new SqlParameter("@description", this.Description),
                                                    new SqlParameter("@Comment", this.Comment),
                                                    new SqlParameter("@SendOffer", this.SendOffer),
                                                    new SqlParameter("@Advertising", this.Advertising),
                                                    new SqlParameter("@Offset", this.Offset),
                                                    new SqlParameter("@wordCount", this.WordCount),
                                                    new SqlParameter("@sourceLanguageId", this.SourceLanguageId),
                                                    new SqlParameter("@TextTypeId", this.TextTypeId),
                                                    new SqlParameter("@deliveryDate", this.DeliveryDate),
                                                    new SqlParameter("@LWFullService", this.LWFullService),
                                                    new SqlParameter("@feePercent", this.FeePercent),                                                        
                                                    new SqlParameter("@targetLanguageId", this.TargetLanguageId),
                                                    new SqlParameter("@ClientGuid", this.PartnerGuid),
                                                    new SqlParameter("@Note", this.InvoiceText), 
                                                    new SqlParameter("@EnableAT", this.EnableAgitoTranslate),
                                                    new SqlParameter("@EnforceAT", this.EnforceAgitoTranslate)
			                                     };

            // ParentJobId, FullServiceCompanyId, Status, FullServiceStandardId and the parallel
            // lists are not among the parameters, so Save does not send them.
            db.ExecuteNonQuery("bms_API_spSaveOrder", CommandType.StoredProcedure, sqlParams);

            // The cast needs the procedure to have set @orderId to an int.
            this.Id = (int)orderIdParam.Value;

            

        }
    

        /// <summary>
        /// Looks up the jobs that make up the standard with FullServiceStandardId and appends, for
        /// each row, the sub type, two flags and a resolved language pair to the parallel lists.
        /// Existing entries are kept, so a second call adds a second set.
        /// </summary>
        public void GetFullServiceStandardJobs()
        {
            DBProvider db = new DBProvider();

            SqlParameter[] sqlParams = { 
                                        new SqlParameter("@FullServiceStandardId", FullServiceStandardId),
                                        };

            DataTable dt = db.ExecuteSelect("bms_API_spGetFullServiceStandardJobs", CommandType.StoredProcedure, sqlParams);


             for (int row = 0; row < dt.Rows.Count; row++)
             {
                 this.jobSubTypes.Add(dt.Rows[row]["SubTypeID"]);

                 int tm = 0;
                 // The flag is 0 only when the cell equals the string "0"; any other value,
                 // including a value that is not a string, gives 1.
                 if (!dt.Rows[row]["Trados_TM"].Equals("0"))
                     tm = 1;
                 this.tradosTM.Add(tm);

                 int multiTerm = 0;
                 if (!dt.Rows[row]["Trados_MultiTerm"].Equals("0"))
                     multiTerm = 1;
                 this.tradosMultiTerm.Add(multiTerm);

                 // The order's own source language is the default. A row whose SourceLanguageId
                 // cell holds the text "TargetLanguageID" uses the order's target language
                 // instead, so a job can run in the reverse direction.
                 int sourceLang = this.SourceLanguageId;

                 if (dt.Rows[row]["SourceLanguageId"].Equals("TargetLanguageID"))
                     sourceLang = this.TargetLanguageId;

                 this.jobSourceLanguageId.Add(sourceLang);

                 int targetLang = this.TargetLanguageId;

                 // Mirrors the source rule: the text "SourceLanguageID" puts the order's source
                 // language in the target slot. With source 3 and target 5, a row holding both
                 // markers yields source 5 and target 3.
                 if (dt.Rows[row]["TargetLanguageId"].Equals("SourceLanguageID"))
                     targetLang = this.SourceLanguageId;

                 this.jobTargetLanguageId.Add(targetLang);


             }

        }



        /// <summary>
        /// Returns the JobID of each CustomerJobs row whose FSJobID equals the given id, in reader
        /// order. No match gives an empty array, not null.
        /// </summary>
        public static int[] GetChildrenJobs(int ParentJobId)
        {
            ArrayList children = new ArrayList();

            DBProvider db = new DBProvider();
            // The parent id goes in as a SQL parameter rather than being pasted into the query
            // text.
            using (SqlDataReader dr = db.ExecuteReader("select JobID from CustomerJobs where FSJobID = @ParentJobId", CommandType.Text,
                new SqlParameter("@ParentJobId", ParentJobId)))
            {
                while (dr.Read())
                {
                    // The reader's name lookup falls back to a case-insensitive match, so "JobId"
                    // finds the selected JobID column.
                    children.Add((int)dr["JobId"]);
                }
            }
            // ToArray with typeof(int) copies the boxed ints into a typed array, which is what
            // makes the cast to int[] valid.
            return (int[])children.ToArray(typeof(int));
        }

        /// <summary>
        /// Returns null when the procedure yields no row; with several rows only the first is read.
        /// </summary>
        public static Order GetOrder(int orderId)
        {
            Order order = null;
            DBProvider db = new DBProvider();

            using (SqlDataReader dr = db.ExecuteReader("bms_API_spGetOrder", CommandType.StoredProcedure,
                new SqlParameter("OrderID", orderId)))
            {
                // ReadOrder runs inside the using block because it reads the record through the
                // still-open reader.
                if (dr.Read())
                {
                    order = ReadOrder(dr);
                }
            }

            return order;
        }

        /// <summary>
        /// Columns read with a plain cast throw InvalidCastException on NULL. TextTypeID and
        /// Economy_ProductID map NULL to 0, Comment and Reference map NULL to null, and the flag and
        /// id columns read after DeliverDate keep their defaults on NULL.
        /// </summary>
        private static Order ReadOrder(IDataRecord dataRecord)
        {
            Order order = new Order();

            order.Id = (int)dataRecord["JobId"];
            order.SubTypeId = (int)dataRecord["SubTypeId"];
            order.PrimaryWorkAreaId = (int)dataRecord["PrimaryWorkAreaId"];
            order.EconomyProductId = (dataRecord["Economy_ProductID"] == DBNull.Value) ? 0 : (int)dataRecord["Economy_ProductID"];
            order.CompanyId = (int)dataRecord["CompanyID"];
            order.CustomerId = (int)dataRecord["CustomerID"];
            order.AccountId = (int)dataRecord["AccountID"];
            order.WordCount = (int)dataRecord["NumberOfWords"];
            order.SourceLanguageId = (int)dataRecord["SourceLanguageID"];
            order.TargetLanguageId = (int)dataRecord["TargetLanguageID"];

   
            order.TextTypeId = (dataRecord["TextTypeID"] == DBNull.Value) ? 0 : (int)dataRecord["TextTypeID"];
            order.Description = (String)dataRecord["Description"];
            order.Comment = (!dataRecord["Comment"].Equals(System.DBNull.Value)) ? (String)dataRecord["Comment"] : null;
            order.InvoiceText = (String)dataRecord["Note"];
            order.ReferenceNumber = (!dataRecord["Reference"].Equals(System.DBNull.Value)) ? (String)dataRecord["Reference"] : null;
            order.SendOffer = (bool)dataRecord["SendOffer"];
            order.Advertising = (bool)dataRecord["Advertising"];
            order.Offset = (bool)dataRecord["Offset"];
            order.LWFullService = (bool)dataRecord["LWFullService"];
            order.DeliveryDate = (DateTime)dataRecord["DeliverDate"];

            // Stored as an int, and any positive value counts as true: 2 maps to true, while 0 or
            // a negative maps to false.
            if(dataRecord["EnableAgitoTranslate"] != DBNull.Value)
                order.EnableAgitoTranslate = (int)dataRecord["EnableAgitoTranslate"] > 0;

            if (dataRecord["EnforceAgitoTranslate"] != DBNull.Value)
                order.EnforceAgitoTranslate = (int)dataRecord["EnforceAgitoTranslate"] > 0;

            if (dataRecord["FullServiceCompanyID"] != DBNull.Value)
                order.FullServiceCompanyId = (int)dataRecord["FullServiceCompanyID"];

            if (dataRecord["ParentJobID"] != DBNull.Value)
                order.ParentJobId = (int)dataRecord["ParentJobID"];

            if (dataRecord["Status"] != DBNull.Value)
                order.Status = (int)dataRecord["Status"];

            return order;
        }
    }
}
