/*
 * Reads rows of the Pro_SellType table through Dapper and returns the product, sell type and price
 * of each row. Each call opens its own connection from the configured connection string and closes
 * it on exit.
 */
using IxleMex.MODEL.DATA;
using Dapper;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Web;

namespace IxleMex.MODEL.DA
{
    public class Pro_SellTypeDA
    {
        string _ConSTR = ConfigurationManager.ConnectionStrings["MyConstring"].ConnectionString;
        public Pro_SellTypeDA()
        {
           
        }
        /// <summary>
        /// Criteria is appended as is after the FROM clause, so it must be empty or a complete
        /// clause such as " WHERE ProductId = 5". TOP (100) PERCENT returns every matching row, in
        /// no set order.
        /// </summary>
        public List<Pro_SellTypeDATA> FindAllPro_SellType(string Criteria)
        {
            List<Pro_SellTypeDATA> theList = new List<Pro_SellTypeDATA>();
            try
            {
                using (IDbConnection db = new SqlConnection(_ConSTR))
                {
                    string strSql = " SELECT     TOP (100) PERCENT Pro_SellTypeId, ProductId , SellTypeId , Price   FROM         dbo.Pro_SellType " + Criteria;
                    theList = db.Query<Pro_SellTypeDATA>(strSql).ToList();
                }
            }
            catch (Exception ex)
            {
                throw;
            }
            return theList;
        }

        
    }
}
