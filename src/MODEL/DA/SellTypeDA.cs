/*
 * Reads every row of the SellType table into a list of SellTypeDATA through Dapper, using the
 * connection string named MyConstring from configuration; any error passes to the caller
 * unchanged.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Web;
using Dapper;
using IxleMex.MODEL.DATA;
namespace IxleMex.MODEL.DA
{
    public class SellTypeDA
    {
        private string _ConSTR;
        public SellTypeDA()
        {
            _ConSTR = ConfigurationManager.ConnectionStrings["MyConstring"].ConnectionString;
        }
        public List<SellTypeDATA> FindAllSellType()
        {
            List<SellTypeDATA> SellTypeDATAList=new List<SellTypeDATA>();
            try
            {
                string Str = " SELECT      SellTypeId, SellTypeName " +
                             "  FROM         dbo.SellType ";
                
                // Dapper opens this closed connection for the query and the using block disposes
                // it; an empty table gives an empty list, never null.
                using (IDbConnection db = new SqlConnection(_ConSTR))
                {
                    SellTypeDATAList = db.Query<SellTypeDATA>(Str).ToList();
                }
            }
            catch (Exception)
            {
                throw;
            }  
            return SellTypeDATAList;
        }
    }
}
