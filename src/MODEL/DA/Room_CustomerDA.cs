/*
 * Finds a Room_Customer row by id, then loads its customer through CustomerDA and returns the row
 * with TheCustomer attached. If either step fails, the whole result is null.
 */
using IxleMex.MODEL.DATA;
using Dapper;
using System;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Web;

namespace IxleMex.MODEL.DA
{
    public class Room_CustomerDA
    {
        string _ConSTR = ConfigurationManager.ConnectionStrings["MyConstring"].ConnectionString;
        public Room_CustomerDA()
        {
           
        }
        public Room_CustomerDATA GetRoom_CustomerByRoom_CustomerIdByDapper(int Room_CustomerId)
        {
            CustomerDA theCustomerDA = new CustomerDA();
            Room_CustomerDATA theData = new Room_CustomerDATA();
            try
            {
                using (IDbConnection db = new SqlConnection(_ConSTR))
                {
                    string strSql = " SELECT  Room_CustomerId, CustomerId  FROM    dbo.Room_Customer  Where Room_CustomerId=@Room_CustomerId ";
                    theData = db.Query<Room_CustomerDATA>(strSql, new { Room_CustomerId = Room_CustomerId }, null, true, null, CommandType.Text).FirstOrDefault();
                }
            }
            catch (Exception ex)
            {
                theData = null;
            }

            // Null from the first query covers both a missing row and a database error. The
            // customer lookup runs only when a row was found.
            if (theData != null)
            {
                try
                {
                    theData.TheCustomer = theCustomerDA.GetByIdByDapper(theData.CustomerId);
                }
                catch (Exception ex)
                {
                    
                        // A failed customer lookup also discards the row already loaded, so
                        // callers receive null rather than a partial record.
                        theData = null;

                }
            }

            return theData;
        }

       
    }
}
