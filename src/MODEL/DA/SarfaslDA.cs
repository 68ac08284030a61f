/*
 * Reads the Sarfasl table, whose rows carry the code columns Col_Code, Moien_Code and
 * Tafzili_Code. It fetches one row by id, fills a DataSet with a caller-filtered list ordered by
 * SarfaslCode, and counts Tafzili codes under a Col/Moien pair. It also calls the
 * RETURN_MAX_TAFZILICODE and RETURN_MAX_MOIENCODE stored procedures. Error handling differs per
 * method: GetById and RetMaxMoienCode swallow errors, while the others rethrow them.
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
    public class SarfaslDA
    {
        string _ConSTR = ConfigurationManager.ConnectionStrings["MyConstring"].ConnectionString;
        public SarfaslDA()
        {
          
        }
        /// <summary>
        /// Returns null when no row has this id or when the query fails.
        /// </summary>
        public SarfaslDATA GetById(int SarfaslId)
        {
            SarfaslDATA theSarfaslDATA = new SarfaslDATA();
            try
            {
                using (IDbConnection db = new SqlConnection(_ConSTR))
                {
                    string strSql = "select SarfaslId,SarfaslName,SarfaslCode,Col_Code,Moien_Code,Tafzili_Code,Description " +
                        " from Sarfasl where SarfaslId=@SarfaslId ";
                    theSarfaslDATA = db.Query<SarfaslDATA>(strSql, new { SarfaslId = SarfaslId }).FirstOrDefault();
                }
            }
            catch (Exception ex)
            {
                theSarfaslDATA = null;
            }
            return theSarfaslDATA;
        }

     
        public System.Data.DataSet FindSarfaslDataSet(string Criteria)
        {
            System.Data.DataSet theDataSet = new System.Data.DataSet();

            // This method uses plain ADO.NET instead of Dapper, so the rows land in a DataSet
            // table named "Sarfasl". Criteria sits before ORDER BY SarfaslCode and must be empty
            // or a WHERE clause.
            using (SqlConnection SqlCon = new SqlConnection(_ConSTR))
            {
                using (SqlCommand theSqlCommand = new SqlCommand())
                {
                    theSqlCommand.Connection = SqlCon;
                    theSqlCommand.CommandType = CommandType.Text;
                    theSqlCommand.CommandText = " SELECT     TOP (100) PERCENT SarfaslId, SarfaslCode, SarfaslName  FROM         dbo.Sarfasl " + Criteria+ " ORDER BY SarfaslCode";
                    // A new command has no parameters for Clear to remove. No parameters are bound
                    // here, so any values must already be written into Criteria.
                    theSqlCommand.Parameters.Clear();
                    try
                    {
                        // The connection is opened here, so Fill leaves it open and the using
                        // block closes it.
                        SqlCon.Open();
                        using (SqlDataAdapter theSqlDataAdapter = new SqlDataAdapter(theSqlCommand))
                        {
                            theSqlDataAdapter.SelectCommand = theSqlCommand;
                            // A CommandTimeout of 0 lets the query run with no time limit.
                            theSqlDataAdapter.SelectCommand.CommandTimeout = 0;

                            theSqlDataAdapter.Fill(theDataSet, "Sarfasl");

                        }
                    }
                    catch (Exception ex)
                    {
                        throw;
                    }
                }
            }
            return theDataSet;
        }
        public int RetMaxTafziliCodeInMoienCode(string Col_Code, string Moien_Code)
        {
            int retval = 0;
            try
            {
                using (IDbConnection db = new SqlConnection(_ConSTR))
                {
                    // The result is COUNT(SarfaslId) over the rows under the pair whose
                    // Tafzili_Code is non-empty. The <> '' test also drops NULL codes, because a
                    // comparison with NULL is never true. For example, codes '01', '02', '' and
                    // NULL give 2.
                    string strSql = "SELECT     COUNT(SarfaslId) AS FewMax " + 
                                    " FROM         Sarfasl " +
                                    "WHERE     (Col_Code = @Col_Code) AND (Moien_Code = @Moien_Code) AND (Tafzili_Code <> '')";
                    // COUNT always yields exactly one row, so QuerySingle does not throw when
                    // nothing matches; it returns 0.
                    retval = db.QuerySingle<int>(strSql, new { Col_Code = Col_Code, Moien_Code = Moien_Code });
                }
            }
            catch (Exception ex)
            {
                throw;
            }

            return retval;
        }
        public string RetMaxTafziliCode(string ColCode, string MoienCode)
        {
            string retval = "";
            try
            {
                using (IDbConnection db = new SqlConnection(_ConSTR))
                {
                    string strSql = "RETURN_MAX_TAFZILICODE";
                    // The name is run as a stored procedure with @ColCode and @MoienCode.
                    // QuerySingle throws unless the procedure returns exactly one row, and that
                    // error is rethrown.
                    retval = db.QuerySingle<string>(strSql, new { ColCode = ColCode, MoienCode = MoienCode },null,null, CommandType.StoredProcedure);
                }
            }
            catch (Exception ex)
            {
                throw;
            }

            return retval;
        }
        public string RetMaxMoienCode(string ColCode)
        {
            string retval = "";
            try
            {
                using (IDbConnection db = new SqlConnection(_ConSTR))
                {
                    string strSql = "RETURN_MAX_MOIENCODE";
                    // The call has the same shape but passes only @ColCode. Errors here are
                    // swallowed, so a failed call returns retval still holding its initial "".
                    retval = db.QuerySingle<string>(strSql, new {  ColCode = ColCode},null,null,CommandType.StoredProcedure);
                }
            }
            catch (Exception ex)
            {
            }

            return retval;
        }
    }
}
