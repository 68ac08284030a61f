/*
 * Defines the schema for printing edited kitchen items. The constructor creates one empty table of
 * 18 typed columns, where each row pairs one item (product, quantity Few, item description,
 * kitchen) with the fields of its invoice (date, time, desk, guests, user, customer, place). No
 * rows, keys or constraints are added, so callers fill the rows, and duplicate or null values are
 * accepted.
 */
using System;
using System.Data;

namespace IxleMex.DataSet
{
    /// <summary>
    /// دیتاست پرینت ویرایش اقلام آشپزخانه
    ///</summary>
    public class KitchenEdited_DataSet : System.Data.DataSet
    {
        public KitchenEdited_DataSet()
        {
            DataTable Items = Tables.Add("اطلاعات اقلام ویرایش شده");
            Items.Columns.Add("TitleId", typeof(int));
            Items.Columns.Add("TitleName", typeof(string));
            Items.Columns.Add("ProductId", typeof(int));
            Items.Columns.Add("ProductName", typeof(string));
            Items.Columns.Add("Few", typeof(decimal));
            Items.Columns.Add("Description", typeof(string));
            Items.Columns.Add("LocationName", typeof(string));
            Items.Columns.Add("FewGuest", typeof(int));
            Items.Columns.Add("SpeedInvoiceId", typeof(int));
            Items.Columns.Add("StartDate", typeof(DateTime));
            Items.Columns.Add("StartTime", typeof(string));
            Items.Columns.Add("CustomerName", typeof(string));
            Items.Columns.Add("UserName", typeof(string));
            Items.Columns.Add("ItemDescription", typeof(string));
            Items.Columns.Add("DeskNumber", typeof(decimal));
            Items.Columns.Add("PlaceId", typeof(int));
            Items.Columns.Add("Outer_Order", typeof(bool));
            Items.Columns.Add("KitchenId", typeof(int));
        }
    }
}
