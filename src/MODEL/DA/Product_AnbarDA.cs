/*
 * Reads Product_Anbar rows, each pairing an AnbarId with a ProductId and a stored Exist value, and
 * attaches the full product through ProductDA. It also computes a live figure: the stored Exist,
 * minus Few times FewInUOM over SpeedInvoice items of type S or D with StatusId 1, plus the same
 * over type W. GetByAnbarIdProductIdByDapper replaces Exist with that figure, while
 * GetByIdByDapper keeps the stored value. The two single-row lookups return null instead of
 * throwing when no row exists or any step fails.
 */
using Dapper;
using IxleMex.MODEL.DATA;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Web;

namespace IxleMex.MODEL.DA
{
    public class Product_AnbarDA
    {
        string _ConSTR;
        public Product_AnbarDA()
        {
            _ConSTR = ConfigurationManager.ConnectionStrings["MyConstring"].ConnectionString;
        }

        //==================================
        public Product_AnbarDATA GetByIdByDapper(int Product_AnbarId)
        {
            // Created up front for the product load that runs once the row is found.
            ProductDA Product_DA = new ProductDA();
            Product_AnbarDATA Product_Anbar_Data = new Product_AnbarDATA();
            try
            {
                using (IDbConnection cnn = new SqlConnection(_ConSTR))
                {
                    string q = "SELECT    Product_AnbarId, AnbarId, ProductId, Exist " +
                    " FROM         dbo.Product_Anbar " +
                    " Where Product_AnbarId=@Product_AnbarId ";
                    // FirstOrDefault yields null when no row has this id. That skips the product
                    // load below, and null is returned.
                    Product_Anbar_Data = cnn.Query<Product_AnbarDATA>(q, new { Product_AnbarId }, null, true, null, CommandType.Text).FirstOrDefault();
                }
            }
            catch (Exception myException)
            {
                Product_Anbar_Data = null;
            }
            if (Product_Anbar_Data != null)
            {
                try
                {
                    // The product is loaded after this connection has closed. If that load throws,
                    // the whole result becomes null, not a row without its product.
                    Product_Anbar_Data.TheProduct = Product_DA.GetByIdByDapper(Product_Anbar_Data.ProductId);
                }
                catch (Exception myException)
                {
                    Product_Anbar_Data = null;
                }
            }
            return Product_Anbar_Data;
        }
        //------------------------------------------------
        public Product_AnbarDATA GetByAnbarIdProductIdByDapper(int AnbarId, int ProductId)
        {
            ProductDA Product_DA = new ProductDA();
            Product_AnbarDATA Product_Anbar_Data = new Product_AnbarDATA();
            try
            {
                using (IDbConnection cnn = new SqlConnection(_ConSTR))
                {
                    string q = "SELECT      Product_AnbarId, AnbarId, ProductId, Exist " +
                    " FROM         dbo.Product_Anbar " +
                    " Where ProductId=@ProductId AND AnbarId=@AnbarId ";
                    // If several rows share this AnbarId and ProductId, only the first one
                    // returned is used.
                    Product_Anbar_Data = cnn.Query<Product_AnbarDATA>(q, new { AnbarId, ProductId }, null, true, null, CommandType.Text).FirstOrDefault();
                }
            }
            catch (Exception myException)
            {
                Product_Anbar_Data = null;
            }
            if (Product_Anbar_Data != null)
            {
                try
                {
                    // The stored Exist just read is overwritten with the computed figure, which
                    // costs three more queries. An error in any of them, or in the product load,
                    // makes the result null.
                    Product_Anbar_Data.Exist = GetRealExistOfProductInAnbar(AnbarId, ProductId);
                    Product_Anbar_Data.TheProduct = Product_DA.GetByIdByDapper(Product_Anbar_Data.ProductId);
                }
                catch (Exception myException)
                {
                    Product_Anbar_Data = null;
                }
            }
            return Product_Anbar_Data;
        }
        //***************************************************
        public decimal GetRealExistOfProductInAnbar(int _AnbarId, int _ProductId)
        {
            // Example: a stored Exist of 50, S and D items totalling 12, and W items totalling 5
            // give 50 - 12 + 5 = 43. The three reads run as separate queries, and errors from any
            // of them are rethrown.
            decimal RealP = 0;
            decimal SDCount = SumFewInForiSD(_AnbarId, _ProductId);
            decimal WCount = SumFewInForiW(_AnbarId, _ProductId);
            decimal AnbarDari = GetExistByAnbarIdProductIdByDapper(_AnbarId, _ProductId);
            RealP = AnbarDari - SDCount + WCount;
            return RealP;
        }
        //-----------------------------------
        private decimal GetExistByAnbarIdProductIdByDapper(int AnbarId, int ProductId)
        {
            decimal Exist = 0;
            try
            {
                using (IDbConnection cnn = new SqlConnection(_ConSTR))
                {
                    string q = "SELECT   Exist " +
                    " FROM         dbo.Product_Anbar " +
                    " Where ProductId=@ProductId AND AnbarId=@AnbarId ";
                    // QuerySingleOrDefault gives 0 when no row matches and throws when more than
                    // one row does.
                    Exist = cnn.QuerySingleOrDefault<decimal>(q, new { AnbarId, ProductId }, null, null, CommandType.Text);
                }
            }
            catch (Exception myException)
            {
                throw;
            }
            return Exist;
        }

        //------------------------------
        private decimal SumFewInForiSDByDapper(int AnbarId, int ProductId)
        {
            decimal Sum = 0;
            try
            {
                using (IDbConnection cnn = new SqlConnection(_ConSTR))
                {
                    // Each line adds Few times FewInUOM, cast to decimal(18,6). Because this is an
                    // aggregate without GROUP BY, exactly one row comes back, and ISNULL turns "no
                    // matching items" into 0, which is what QuerySingle below needs.
                    string q = "SELECT     ISNULL(SUM(CAST((dbo.SpeedInvoiceItem.Few * dbo.SpeedInvoiceItem.FewInUOM) as decimal(18,6))), 0) AS Few " +
                    "   FROM         dbo.SpeedInvoice INNER JOIN " +
                    "               dbo.SpeedInvoiceItem ON dbo.SpeedInvoice.SpeedInvoiceId = " +
                    "                                      dbo.SpeedInvoiceItem.SpeedInvoiceId " +
                    "   WHERE     (dbo.SpeedInvoice.InvoiceType = 'S' OR dbo.SpeedInvoice.InvoiceType = 'D' ) AND (dbo.SpeedInvoice.StatusId = 1 AND " +
                    "               AnbarId = @AnbarId AND ProductId = @ProductId)";
                    Sum = cnn.QuerySingle<decimal>(q, new { AnbarId, ProductId }, null, null, CommandType.Text);
                }
            }
            catch (Exception myException)
            {
                throw;
            }
            return Sum;
        }
        //-------------------------
        private decimal SumFewInForiWByDapper(int AnbarId, int ProductId)
        {
            decimal Sum = 0;
            try
            {
                using (IDbConnection cnn = new SqlConnection(_ConSTR))
                {
                    // The same sum as the S and D query, but over InvoiceType W. These quantities
                    // are added to the stored Exist, not subtracted.
                    string q = "SELECT     ISNULL(SUM(CAST((dbo.SpeedInvoiceItem.Few * dbo.SpeedInvoiceItem.FewInUOM) as decimal(18,6))), 0) AS Few " +
                    "   FROM         dbo.SpeedInvoice INNER JOIN " +
                    "               dbo.SpeedInvoiceItem ON dbo.SpeedInvoice.SpeedInvoiceId = " +
                    "                                      dbo.SpeedInvoiceItem.SpeedInvoiceId " +
                    "   WHERE     (dbo.SpeedInvoice.InvoiceType = 'W') " +
                    "         AND (dbo.SpeedInvoice.StatusId = 1) AND " +
                    "               (AnbarId = @AnbarId) AND (ProductId = @ProductId)";
                    Sum = cnn.QuerySingle<decimal>(q, new { AnbarId, ProductId }, null, null, CommandType.Text);
                }
            }
            catch (Exception myException)
            {
                throw;
            }
            return Sum;
        }
        //-------------------
        public decimal GetRealExistOfProductInAnbarByDapper(int _AnbarId, int _ProductId)
        {
            decimal RealP = 0;
            decimal SDCount = SumFewInForiSDByDapper(_AnbarId, _ProductId);
            decimal WCount = SumFewInForiWByDapper(_AnbarId, _ProductId);
            decimal AnbarDari = GetExistByAnbarIdProductIdByDapper(_AnbarId, _ProductId);
            RealP = AnbarDari - SDCount + WCount;
            return RealP;
        }
        //===================================
        //===================================
        private decimal SumFewInForiSD(int AnbarId, int ProductId)
        {
            decimal Sum = 0;
            try
            {
                using (IDbConnection cnn = new SqlConnection(_ConSTR))
                {
                    // This text is identical to SumFewInForiSDByDapper. A change to which invoices
                    // count must be made in both, or the two public stock figures will drift
                    // apart.
                    string q = "SELECT     ISNULL(SUM(CAST((dbo.SpeedInvoiceItem.Few * dbo.SpeedInvoiceItem.FewInUOM) as decimal(18,6))), 0) AS Few " +
                    "   FROM         dbo.SpeedInvoice INNER JOIN " +
                    "               dbo.SpeedInvoiceItem ON dbo.SpeedInvoice.SpeedInvoiceId = " +
                    "                                      dbo.SpeedInvoiceItem.SpeedInvoiceId " +
                    "   WHERE     (dbo.SpeedInvoice.InvoiceType = 'S' OR dbo.SpeedInvoice.InvoiceType = 'D' ) AND (dbo.SpeedInvoice.StatusId = 1 AND " +
                    "               AnbarId = @AnbarId AND ProductId = @ProductId)";
                    Sum = cnn.QuerySingle<decimal>(q, new { AnbarId, ProductId }, null, null, CommandType.Text);
                }
            }
            catch (Exception myException)
            {
                throw;
            }
            return Sum;
        }
        //-------------------------
        private decimal SumFewInForiW(int AnbarId, int ProductId)
        {
            decimal Sum = 0;
            try
            {
                using (IDbConnection cnn = new SqlConnection(_ConSTR))
                {
                    // This text is identical to SumFewInForiWByDapper, and the two must stay the
                    // same for the same reason as the S and D pair.
                    string q = "SELECT     ISNULL(SUM(CAST((dbo.SpeedInvoiceItem.Few * dbo.SpeedInvoiceItem.FewInUOM) as decimal(18,6))), 0) AS Few " +
                    "   FROM         dbo.SpeedInvoice INNER JOIN " +
                    "               dbo.SpeedInvoiceItem ON dbo.SpeedInvoice.SpeedInvoiceId = " +
                    "                                      dbo.SpeedInvoiceItem.SpeedInvoiceId " +
                    "   WHERE     (dbo.SpeedInvoice.InvoiceType = 'W') " +
                    "         AND (dbo.SpeedInvoice.StatusId = 1) AND " +
                    "               (AnbarId = @AnbarId) AND (ProductId = @ProductId)";
                    Sum = cnn.QuerySingle<decimal>(q, new { AnbarId, ProductId }, null, null, CommandType.Text);
                }
            }
            catch (Exception myException)
            {
                throw;
            }
            return Sum;
        }

        //***********************************************************
        public List<Product_AnbarDATA> FindAllProduct_Anbar(string Criteria)
        {
            List<Product_AnbarDATA> TitleItemsRetrived = new List<Product_AnbarDATA>();
            try
            {
                using (IDbConnection cnn = new SqlConnection(_ConSTR))
                {
                    // Product and ProductSubGroup are joined so that Criteria can filter on their
                    // columns, and the inner joins drop rows with no matching product or subgroup.
                    // Only Product_Anbar columns are returned, so TheProduct is not loaded.
                    string q = " SELECT     TOP (100) PERCENT    dbo.Product_Anbar.Product_AnbarId, dbo.Product_Anbar.ProductId, " +
                    " dbo.Product_Anbar.AnbarId, dbo.Product_Anbar.Exist " +
                    "FROM         dbo.Product_Anbar INNER JOIN " +
                    "      dbo.Product ON dbo.Product_Anbar.ProductId = dbo.Product.ProductId INNER JOIN " +
                    "      dbo.ProductSubGroup ON dbo.Product.ProductSubGroupId = dbo.ProductSubGroup.ProductSubGroupId " + Criteria;
                    TitleItemsRetrived = cnn.Query<Product_AnbarDATA>(q, null, null, true, null, CommandType.Text).ToList();
                }
            }
            catch (Exception myException)
            {

            }

            // Errors are caught without a rethrow, so a failed query returns an empty list.
            return TitleItemsRetrived;
        }

    }
}
