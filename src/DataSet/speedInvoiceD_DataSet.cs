/*
 * Builds the schema for printing a restaurant speed invoice, which SpeedInvoiceS_DataSet reuses
 * unchanged. Of its four tables, the invoice and customer tables start with no columns and the
 * items table with only three. A fill through a DataAdapter or DataTable.Load must therefore add
 * the missing columns itself.
 */
using System;
using System.Data;

namespace IxleMex.DataSet
{
    /// <summary>
    /// دیتاست پرینت فاکتور فروش سریع رستوران
    ///</summary>
    public class speedInvoiceD_DataSet : System.Data.DataSet
    {
        public speedInvoiceD_DataSet()
        {
            Tables.Add("اطلاعات فاکتور");
            Tables.Add("اطلاعات طرف حساب");
            DataTable Items = Tables.Add("اطلاعات اقلام فاکتور");
            Items.Columns.Add("JozPrice", typeof(decimal));
            Items.Columns.Add("UnitMoadel", typeof(string));
            Items.Columns.Add("UnitPriceAfterDiscount", typeof(decimal));
            DataTable Adjustment = Tables.Add("اضافات و کسورات فاکتور");
            Adjustment.Columns.Add("SpeedInvoiceId", typeof(int));
            Adjustment.Columns.Add("Service", typeof(decimal));
            Adjustment.Columns.Add("Afzoodeh", typeof(decimal));
            Adjustment.Columns.Add("Discount", typeof(decimal));
        }
    }
}
