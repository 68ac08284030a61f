using System;

namespace IxleMex.DataSet
{
    /// <summary>
    /// دیتاست پرینت فاکتور فروش سریع فروشگاه: همان جدول های فاکتور رستوران
    ///</summary>
    public class SpeedInvoiceS_DataSet : speedInvoiceD_DataSet
    {
    }
}
