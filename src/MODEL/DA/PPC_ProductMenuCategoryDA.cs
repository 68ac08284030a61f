/*
 * Loads rows of dbo.PPC_ProductMenuCategory into PPC_ProductMenuCategoryDATA objects, with the
 * caller supplying the rest of the SQL after the FROM clause. Any failure is rethrown to the
 * caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Configuration;
using System.Data.SqlClient;
using IxleMex.MODEL.DATA;
using System.Data;
using Dapper;

namespace IxleMex.MODEL.DA
{
    public class PPC_ProductMenuCategoryDA
    {
        string _ConSTR;
        public PPC_ProductMenuCategoryDA()
        {
            _ConSTR = ConfigurationManager.ConnectionStrings["MyConstring"].ConnectionString;
        }
      
        public List<PPC_ProductMenuCategoryDATA> FindAllPPC_ProductMenuCategory(string Criteria)
        {
            List<PPC_ProductMenuCategoryDATA> Result = new List<PPC_ProductMenuCategoryDATA>();
            try
            {
                using (IDbConnection cn = new SqlConnection(_ConSTR))
                {


                    // Criteria is appended verbatim after the table name, so it must be empty or a
                    // complete clause such as WHERE IsActive = 1 ORDER BY CategoryOrder. TOP (100)
                    // PERCENT does not limit the row count.
                    string QueryText = @" SELECT     TOP (100) PERCENT PPC_ProductMenuCategoryId,CategoryName,CategoryOrder,IsActive  FROM         dbo.PPC_ProductMenuCategory " + Criteria;

                    Result = cn.Query<PPC_ProductMenuCategoryDATA>(QueryText, commandType: CommandType.Text, buffered: true).ToList();
                }
            }
            catch (Exception ex)
            {

                throw;
            }
            return Result;
        }
    }
}
