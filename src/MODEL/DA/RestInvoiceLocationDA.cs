/*
 * Reads RestInvoiceLocation through Dapper in two ways: all locations with their id and name, and
 * one location by id that also includes its MyTimeStamp and FewButton columns. Neither method lets
 * a database error escape.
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
    public class RestInvoiceLocationDA
    {
        string _ConSTR = ConfigurationManager.ConnectionStrings["MyConstring"].ConnectionString;
        public RestInvoiceLocationDA()
        {
           
        }
        public List<RestInvoiceLocationDATA> FindAllLocationByDapper()
        {
            List<RestInvoiceLocationDATA> theList = new List<RestInvoiceLocationDATA>();
            try
            {
                using (IDbConnection db = new SqlConnection(_ConSTR))
                {
                    // Only LocationId and LocationName are selected, so the other properties of
                    // each item keep their default values.
                    string strSql = " SELECT     TOP (100) PERCENT LocationId, LocationName  FROM         dbo.RestInvoiceLocation ";
                    theList = db.Query<RestInvoiceLocationDATA>(strSql).ToList();
                }
            }
            catch (Exception ex)
            {
            }
            // Because the catch above is empty, an error leaves theList empty, so a failure and an
            // empty table return the same thing.
            return theList;
        }
       

      

        public RestInvoiceLocationDATA GetByIdByDapper(int LocationId)
        {
            RestInvoiceLocationDATA theData = new RestInvoiceLocationDATA();
            try
            {
                using (IDbConnection db = new SqlConnection(_ConSTR))
                {
                    // MyTimeStamp and FewButton are read here as well. Null is returned when no
                    // row has this id or when the query fails.
                    string strSql = "select LocationId,LocationName,MyTimeStamp,FewButton from RestInvoiceLocation  where LocationId=@LocationId ";
                    theData = db.Query<RestInvoiceLocationDATA>(strSql, new { LocationId = LocationId }, null, true, null, CommandType.Text).FirstOrDefault();
                }
            }
            catch (Exception ex)
            {
                theData = null;
            }
            return theData;
        }

    }
}
