/*
 * Lists the printers linked to a kitchen by joining PublicRestPrinterItem with PublicRestPrinter.
 * Each row carries the printer's name, device, paper and print-count settings.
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
    public class PublicRestPrinterItemDA
    {
        string _ConSTR = ConfigurationManager.ConnectionStrings["MyConstring"].ConnectionString;
        public PublicRestPrinterItemDA()
        {
        }
        public List<PublicRestPrinterItemKitchenDATA> FindAllPublicRestPrinterItemByKitchenIdByDapper(int KitchenId)
        {
            List<PublicRestPrinterItemKitchenDATA> theList = new List<PublicRestPrinterItemKitchenDATA>();
            try
            {
                using (IDbConnection db = new SqlConnection(_ConSTR))
                {

                    // DISTINCT collapses item rows that repeat the same printer for the kitchen;
                    // for example, two items tying printer 3 to kitchen 5 give one row. FewPrint >
                    // 0 drops printers whose count is zero, negative or NULL.
                    string strSql = "SELECT DISTINCT   dbo.PublicRestPrinterItem.PublicRestPrinterId, dbo.PublicRestPrinterItem.KitchenId, dbo.PublicRestPrinter.PublicRestPrinterName,  dbo.PublicRestPrinter.PrinterName, dbo.PublicRestPrinter.PaperName, dbo.PublicRestPrinter.FewPrint,   dbo.PublicRestPrinter.PrintTypeInPublicRestPrinter  FROM         dbo.PublicRestPrinterItem INNER JOIN  dbo.PublicRestPrinter ON dbo.PublicRestPrinterItem.PublicRestPrinterId = dbo.PublicRestPrinter.PublicRestPrinterId  WHERE     (dbo.PublicRestPrinterItem.KitchenId = @KitchenId)  AND  (dbo.PublicRestPrinter.FewPrint > 0) ";
                    theList = db.Query<PublicRestPrinterItemKitchenDATA>(strSql, new { KitchenId = KitchenId }).ToList();
                }
            }
            catch (Exception ex)
            {
                // throw; rethrows the original exception with its stack trace, so callers see the
                // SQL error itself.
                throw;
            }
            return theList;
        }


    }
}
