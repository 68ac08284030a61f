/*
 * Loads rows of dbo.PPC_ProductMenuItem, each tied to a menu through PPC_ProductMenuId and
 * carrying a ButtonNo and product fields. The caller supplies the SQL that follows the FROM
 * clause.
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
    public class PPC_ProductMenuItemDA
    {
        string _ConSTR;
        public PPC_ProductMenuItemDA()
        {
            _ConSTR = ConfigurationManager.ConnectionStrings["MyConstring"].ConnectionString;
        }
       
        public List<PPC_ProductMenuItemDATA> FindAllPPC_ProductMenuItem(string Criteria)
        {
            List<PPC_ProductMenuItemDATA> Result = new List<PPC_ProductMenuItemDATA>();
            try
            {
                using (IDbConnection cn = new SqlConnection(_ConSTR))
                {


                    // Criteria goes in verbatim after the table name. A failing query is swallowed
                    // below, so callers get an empty list rather than an exception and cannot tell
                    // a failure from a menu with no items.
                    string QueryText = @" SELECT     TOP (100) PERCENT PPC_ProductMenuItemId,PPC_ProductMenuId,ButtonNo,Product_AnbarID,ProductCode,ProductMinName,IsActive,HasOtherKitchen  FROM         dbo.PPC_ProductMenuItem " + Criteria;

                    Result = cn.Query<PPC_ProductMenuItemDATA>(QueryText, commandType: CommandType.Text, buffered: true).ToList();
                }
            }
            catch (Exception ex)
            {

            }
            return Result;
        }
    }
}
