/*
 * Reads the RemotePrinter table through Dapper in two ways: a name-ordered list of ids and names,
 * and a single printer with its device, paper and print-count fields. The list rethrows failures,
 * while the single lookup turns them into null.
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
    public class RemotePrinterDA
    {
        string _ConSTR = ConfigurationManager.ConnectionStrings["MyConstring"].ConnectionString;
        public RemotePrinterDA()
        {
            
        }
        public List<RemotePrinterDATA> GetAllRemotePrinterByDapper(string Criteria)
        {
            List<RemotePrinterDATA> theList = new List<RemotePrinterDATA>();
            try
            {
                using (IDbConnection db = new SqlConnection(_ConSTR))
                {
                    // Criteria sits between the table name and ORDER BY, so it may only be empty
                    // or a WHERE clause; an ORDER BY inside it would collide with the fixed one.
                    // Each item comes back with only RemotePrinterId and RemotePrinterName filled.
                    string strSql = " SELECT     TOP (100) PERCENT RemotePrinterId, RemotePrinterName  FROM    dbo.RemotePrinter " + Criteria + " ORDER BY RemotePrinterName";
                    theList = db.Query<RemotePrinterDATA>(strSql).ToList();
                }
            }
            catch (Exception ex)
            {
                throw;
            }
            return theList;
        }
        public RemotePrinterDATA GetRemotePrinterByIdByDapper(int RemotePrinterId)
        {
            RemotePrinterDATA theData = new RemotePrinterDATA();
            try
            {
                using (IDbConnection db = new SqlConnection(_ConSTR))
                {
                    string strSql = " SELECT   RemotePrinterId,RemotePrinterName,PrinterName,PaperName,FewPrint  FROM    dbo.RemotePrinter  Where RemotePrinterId=@RemotePrinterId ";
                    theData = db.Query<RemotePrinterDATA>(strSql, new { RemotePrinterId = RemotePrinterId }, null, true, null, CommandType.Text).FirstOrDefault();
                }
            }
            catch (Exception ex)
            {
                // Null here means either that no printer has this id or that the query failed, and
                // callers cannot tell the two apart.
                theData = null;
            }
            return theData;
        }
    }
}
