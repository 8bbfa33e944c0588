/*
 * Loads the price and currency of one assignment through the bms_API_GetAssignmentPrice stored
 * procedure and copies them onto the response. createResponse supplies the response object and
 * execute fills it in.
 */
using System;
using System.Linq;
using System.Text;
using System.Data.SqlClient;
using System.Data;

namespace GARRETEC.API.Actions
{
    public class GetAssignmentPriceAction : BaseAction<GetAssignmentPriceRequest, GetAssignmentPriceResponse>
    {
        #region Protected Methods

        /// Create an appropriate response on error
        protected override GetAssignmentPriceResponse createResponse() 
        {
            return new GetAssignmentPriceResponse();
        }

        /// Load the assignment price and its currency from the DB
        protected override void execute(GetAssignmentPriceRequest request, GetAssignmentPriceResponse response)
        {
            DB.DBProvider dbProvider = new DB.DBProvider();

            // The reader is disposed by the using block. Column 0 is read as the currency string,
            // and column 1 is read as a decimal and converted to double.
            using (SqlDataReader reader = dbProvider.ExecuteReader("bms_API_GetAssignmentPrice", CommandType.StoredProcedure,
                                                                   new SqlParameter("@AssignmentId", request.AssignmentId)))
            {
                // If the procedure returns several rows, each one overwrites the previous values,
                // so the last row wins. If it returns no rows, Currency and Price keep the
                // response's defaults.
                while (reader.Read())
                {
                    response.Currency = reader.GetString(0);
                    response.Price = (double)reader.GetDecimal(1);                    
                }
                
            }
            

        }

        #endregion

        #region Public Properties

        public override GARRETEC.API.Framework.ActionType Action
        {
            get { return Framework.ActionType.GetAssignmentPriceAction; }
        }

        #endregion

    }
}
