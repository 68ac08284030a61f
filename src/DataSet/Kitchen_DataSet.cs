/*
 * Builds the empty schema used to print an order for the kitchen: an invoice table of 19 columns
 * and a customer table of 16. The invoice table mixes invoice fields (number, user, date, desk,
 * guests, place, kitchen, PeikName) with item fields (product, quantity Few, UOMName, item
 * description). A single row can therefore carry one item together with the fields of its invoice.
 * Rows are added by whoever uses the set.
 */
using System;
using System.Data;

namespace IxleMex.DataSet
{
    /// <summary>
    /// دیتاست پرینت آشپزخانه
    ///</summary>
    public class Kitchen_DataSet : System.Data.DataSet
    {
        public Kitchen_DataSet()
        {
            // Both tables have a CustomerId column, but no DataRelation, key or constraint ties
            // them. Matching a customer to an invoice is left to the reader, and an invoice whose
            // CustomerId has no customer row is still accepted.
            DataTable Invoice = Tables.Add("اطلاعات فاکتور");
            Invoice.Columns.Add("SpeedInvoiceId", typeof(int));
            Invoice.Columns.Add("CustomerId", typeof(int));
            Invoice.Columns.Add("UserName", typeof(string));
            Invoice.Columns.Add("StartDate", typeof(DateTime));
            Invoice.Columns.Add("StartTime", typeof(string));
            Invoice.Columns.Add("Description", typeof(string));
            Invoice.Columns.Add("DeskNumber", typeof(decimal));
            Invoice.Columns.Add("Outer_Order", typeof(bool));
            Invoice.Columns.Add("FewGuest", typeof(int));
            Invoice.Columns.Add("LocationName", typeof(string));
            Invoice.Columns.Add("PlaceId", typeof(int));
            Invoice.Columns.Add("KitchenId", typeof(int));
            Invoice.Columns.Add("PeikName", typeof(string));
            Invoice.Columns.Add("ProductCode", typeof(string));
            Invoice.Columns.Add("ProductName", typeof(string));
            Invoice.Columns.Add("Few", typeof(decimal));
            Invoice.Columns.Add("ItemDescription", typeof(string));
            Invoice.Columns.Add("UOMName", typeof(string));
            Invoice.Columns.Add("ProductId", typeof(int));
            // Mandeh is the only numeric column here besides CustomerId. Every other customer
            // column is a string, so codes and phone numbers keep any leading zeros.
            DataTable Customer = Tables.Add("اطلاعات طرف حساب");
            Customer.Columns.Add("CustomerId", typeof(int));
            Customer.Columns.Add("CustomerName", typeof(string));
            Customer.Columns.Add("CustomerCode", typeof(string));
            Customer.Columns.Add("AliasName", typeof(string));
            Customer.Columns.Add("Address", typeof(string));
            Customer.Columns.Add("OfficeTel", typeof(string));
            Customer.Columns.Add("OfficeMobile", typeof(string));
            Customer.Columns.Add("FaxNo", typeof(string));
            Customer.Columns.Add("EconomicCode", typeof(string));
            Customer.Columns.Add("NationCode", typeof(string));
            Customer.Columns.Add("Email", typeof(string));
            Customer.Columns.Add("WebSite", typeof(string));
            Customer.Columns.Add("Mandeh", typeof(decimal));
            Customer.Columns.Add("CodePosti", typeof(string));
            Customer.Columns.Add("StateName", typeof(string));
            Customer.Columns.Add("CityName", typeof(string));
        }
    }
}
