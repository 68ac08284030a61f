/*
 * Loads rows of dbo.PPC_ProductMenu, each linked to a category through PPC_ProductMenuCategoryId,
 * and filters and orders them by a SQL tail the caller supplies.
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
    public class PPC_ProductMenuDA
    {
        string _ConSTR;
        public PPC_ProductMenuDA()
        {
            _ConSTR = ConfigurationManager.ConnectionStrings["MyConstring"].ConnectionString;
        }
      
        public List<PPC_ProductMenuDATA> FindAllPPC_ProductMenu(string Criteria)
        {
            List<PPC_ProductMenuDATA> Result = new List<PPC_ProductMenuDATA>();
            try
            {
                using (IDbConnection cn = new SqlConnection(_ConSTR))
                {


                    string QueryText = @" SELECT     TOP (100) PERCENT PPC_ProductMenuId,PPC_ProductMenuCategoryId,TabName,TabOrder,IsActive,Shenaseh  FROM         dbo.PPC_ProductMenu " + Criteria;

                    // Buffered mode reads every row before the connection is disposed. Any
                    // exception, including one from a malformed Criteria, is swallowed, and the
                    // empty list is returned just as when nothing matches.
                    Result = cn.Query<PPC_ProductMenuDATA>(QueryText, commandType: CommandType.Text, buffered: true).ToList();
                }
            }
            catch (Exception ex)
            {

            }
            return Result;
        }
    }
}
