/*
 * Fetches one stored report definition from StiUserReport by its key-and-name pair using Dapper,
 * including the StiReportFileStream column.
 */
using IxleMex.MODEL.DATA;
using System;
using System.Linq;
using System.Web;
using System.Configuration;
using System.Data.SqlClient;
using System.Data;
using Dapper;

namespace IxleMex.MODEL.DA
{
    public class StiUserReportDA
    {
        private string _ConSTR;
        public StiUserReportDA()
        {
            _ConSTR = ConfigurationManager.ConnectionStrings["MyConstring"].ConnectionString;
        }

        /// <summary>
        /// Both ReportKey and ReportName must match. FirstOrDefault returns the first matching row,
        /// or null when none matches, and any further matches are ignored without error; database
        /// errors are rethrown.
        /// </summary>
        public StiUserReportDATA GetByReportNameByDapper(string ReportKey, string ReportName)
        {
            StiUserReportDATA _UOMData = new StiUserReportDATA();
            try
            {
                using (IDbConnection db = new SqlConnection(_ConSTR))
                {
                    string query = " SELECT    ReportKey, ReportName, UserId, CreateDate, CreateTime, Description, myTimeStamp ,StiReportFileStream " +
                                   " FROM         dbo.StiUserReport " +
                                   " WHERE(ReportKey = @ReportKey) " +
                                   " AND  (ReportName = @ReportName) ";
                    _UOMData = db.Query<StiUserReportDATA>(query,
                        new
                        {
                            @ReportKey = ReportKey,
                            @ReportName = ReportName
                        }, commandType: CommandType.Text).FirstOrDefault();
                }
            }
            catch (Exception ex)
            {
                _UOMData = null;
                throw;
            }
            return _UOMData;
        }



    }
}
