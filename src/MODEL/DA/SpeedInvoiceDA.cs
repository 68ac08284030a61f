/*
 * Reads and writes rows of the SpeedInvoice table in SQL Server. Dapper handles the single-row and
 * list queries, and plain ADO.NET adapters fill the typed print datasets. Every method opens its
 * own SqlConnection from the connection string read at construction. Only Delete groups
 * statements: one transaction covers the header and its child rows. GetByIdByDapper and the two
 * print builders pull related data through other DA classes for items, adjustments, customers,
 * locations, users and settings. Most read methods turn any exception into an empty or default
 * result, while UpdateForAndroidByDapper, GetRepeatedDeskNumberByDapper and the print builders'
 * header step let exceptions reach the caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.SqlClient;
using Dapper;
using System.Configuration;
using IxleMex.MODEL.DATA;
using IxleMex.MODEL.DTO;
using System.Drawing.Imaging;
using IxleMex.DataSet;


namespace IxleMex.MODEL.DA
{
    /// <summary>
    /// The only per-instance state is the connection string, so an instance can be created for each
    /// call, the way the methods here create the other DA classes.
    /// </summary>
    public class SpeedInvoiceDA
    {
        /// <summary>
        /// Read from the MyConstring entry of the application configuration each time an instance
        /// is built. If that entry is absent, the indexer yields null and construction fails with a
        /// NullReferenceException before any method can run.
        /// </summary>
        String _ConSTR =System.Configuration.ConfigurationManager.ConnectionStrings["MyConstring"].ConnectionString;

        /// <summary>
        /// Static, so one list exists per application domain and is shared by every SpeedInvoiceDA
        /// instance; its contents outlive any single call.
        /// </summary>
        public static IList<int> MyInvoiceIdInAdjustment = new List<int>();
        /// <summary>
        /// Shared the same way as the list above: one static list for all instances.
        /// </summary>
        public static IList<int> MyInvoiceIdInVaseteh = new List<int>();

        /// <summary>
        /// The body is empty; the only setup is the _ConSTR field initializer, which runs before
        /// it.
        /// </summary>
        public SpeedInvoiceDA()
        {

        }

        /// <summary>
        /// ثبت سر فاکتور سریع
        ///</summary>
        public int InsertForAndroidByDapper(SpeedInvoiceAndroidDATA myData)
        {
            // Stays 0 unless the insert succeeds, so 0 is the caller's only sign of failure; the
            // empty catch below swallows connection, constraint and conversion errors alike.
            int MyReturn = 0;
            try
            {
                using (IDbConnection conn = new SqlConnection(_ConSTR))
                {
                    // The trailing SELECT SCOPE_IDENTITY() runs in the same batch and returns the
                    // identity value generated by this INSERT, which becomes the new
                    // SpeedInvoiceId; identities created by triggers in other scopes are not
                    // picked up.
                    string S = "Insert Into SpeedInvoice " +
                                  " (CustomerId,InvoiceVasetehId,UserId,StatusId,StartDate,StartTime, " +
                                "  LocationId, DeskNumber ,Outer_Order ,FNaghd ,FNesieh , " +
                                " SubTotalPrice ,TotalDiscount ,TotalCharge ,TotalPrice , " +
                                "  Description ,TotalProduct ,SaveFlag , InvoiceType, ShiftId, Fcart, " +
                                "  BankAccountIdForCart, Bon, BonBes, SarfaslIdForBon, FewGuest, Personeli, GerdShodeh, RFID, SumMaliat, SumAvarez) " +
                                "   values " +
                                " (@CustomerId, @InvoiceVasetehId, @UserId, @StatusId, @StartDate, @StartTime, @LocationId, @DeskNumber, @Outer_Order, @FNaghd, @FNesieh, @SubTotalPrice, @TotalDiscount, @TotalCharge, @TotalPrice, @Description, @TotalProduct, @SaveFlag, @InvoiceType, @ShiftId, @Fcart, @BankAccountIdForCart, @Bon, @BonBes, @SarfaslIdForBon, @FewGuest, @Personeli, @GerdShodeh, @RFID, @SumMaliat, @SumAvarez) " +
                                " select SCOPE_iDENTITY() AS SpeedInvoiceId ";

                    // QuerySingle expects exactly one row, which the SELECT after the INSERT
                    // supplies, and Dapper converts the numeric identity to int. Bon, BonBes and
                    // SarfaslIdForBon are always written as 0, Personeli as false and RFID as an
                    // empty string, whatever myData holds. BankAccountIdForCart is set here but
                    // not by UpdateForAndroidByDapper.
                    MyReturn = conn.QuerySingle<int>(S, new
                    {
                        CustomerId = myData.CustomerId,
                        InvoiceVasetehId = myData.InvoiceVasetehId,
                        UserId = myData.UserId,
                        StatusId = myData.StatusId,
                        StartDate = myData.StartDate,
                        StartTime = myData.StartTime,
                        DeskNumber = myData.DeskNumber,
                        Outer_Order = myData.Outer_Order,

                        FNaghd = myData.FNaghd,
                        FNesieh = myData.FNesieh,
                        Fcart = myData.Fcart,
                        BankAccountIdForCart = myData.BankAccountIdForCart,
                        SubTotalPrice = myData.SubTotalPrice,
                        TotalDiscount = myData.TotalDiscount,
                        TotalCharge = myData.TotalCharge,
                        TotalPrice = myData.TotalPrice,
                        Description = myData.Description,
                        TotalProduct = myData.TotalProduct,
                        SaveFlag = myData.SaveFlag,
                        InvoiceType = myData.InvoiceType,
                        ShiftId = myData.ShiftId,
                        LocationId = myData.LocationId,
                        Bon=0,
                        BonBes=0,
                        SarfaslIdForBon=0,
                        FewGuest=myData.FewGuest,
                        Personeli = false,
                        GerdShodeh = myData.GerdShodeh,
                        RFID="",
                        SumMaliat = myData.SumMaliat,
                        SumAvarez = myData.SumAvarez
                    });
                }
            }
            catch (Exception) { }
            // Example: a successful insert that is given identity 1250 returns 1250; any thrown
            // exception returns 0.
            return MyReturn;
        }

        /// <summary>
        /// لیست فاکتورهای سریع در حال ویرایش یک کاربر را بر اساس شماره کاربر بر می گرداند
        /// برای ورژن اندروید
        ///</summary>
        public List<int> FindSpeedInvoiceIdForUserIdAndroidByDapper(int UserId)
        {
            // Starts empty and is reset to empty on any exception, so a failed query and a user
            // with no matching invoices look the same to the caller.
            List<int> MyReturn = new List<int>();
            try
            {
                using (IDbConnection conn = new SqlConnection(_ConSTR))
                {
                    // Filters on StatusId 2, SaveFlag 0 and InvoiceType 'D'. TOP (100) PERCENT
                    // keeps every matching row, and ids come back in ascending order.
                    // FindMarketSpeedInvoiceIdForUserIdAndroidByDapper runs the same query with
                    // InvoiceType 'S'.
                    string S = "select  TOP (100) PERCENT SpeedInvoiceId " +
                    " From SpeedInvoice " +
                    " where UserId=@UserId and StatusId=2 and SaveFlag=0 AND InvoiceType='D' " +
                    " Order By SpeedInvoiceId ";
                    // Query<int> maps the single SpeedInvoiceId column of each row to an int, and
                    // ToList hands back a List built from those values.
                    MyReturn = conn.Query<int>(S, new
                    {
                        UserId = UserId
                    }).ToList();
                }
            }
            catch (Exception)
            {
                MyReturn = new List<int>();
            }
            return MyReturn;
        }

        /// <summary>
        /// لیست
        ///</summary>
        public List<SpeedInvoiceDTO> FindSpeedInvoiceForUserId(int UserId)
        {
            // Returns an empty list both on error and when nothing matches, the same as the
            // id-only variant above.
            List<SpeedInvoiceDTO> MyReturn = new List<SpeedInvoiceDTO>();
            try
            {
                using (IDbConnection conn = new SqlConnection(_ConSTR))
                {
                    // Same filter as FindSpeedInvoiceIdForUserIdAndroidByDapper, but it returns
                    // display fields. The INNER JOIN to Customer drops any invoice whose
                    // CustomerId has no Customer row. The LEFT JOIN to RestInvoiceLocation keeps
                    // invoices without a location, and ISNULL turns the missing name into ''.
                    string S = "SELECT TOP (100) PERCENT dbo.SpeedInvoice.SpeedInvoiceId, " +
                    " ISNULL(dbo.RestInvoiceLocation.LocationName, '') AS LocationName, dbo.SpeedInvoice.DeskNumber, " +
                    " dbo.Customer.FullName AS CustomerName, dbo.SpeedInvoice.TotalPrice, dbo.SpeedInvoice.Outer_Order " +
                    " FROM        dbo.SpeedInvoice INNER JOIN " +
                    " dbo.Customer ON dbo.SpeedInvoice.CustomerId = dbo.Customer.CustomerId LEFT OUTER JOIN " +
                    " dbo.RestInvoiceLocation ON dbo.SpeedInvoice.LocationId = dbo.RestInvoiceLocation.LocationId " +
                    " WHERE (dbo.SpeedInvoice.UserId = @UserId) AND (dbo.SpeedInvoice.StatusId = 2) AND (dbo.SpeedInvoice.SaveFlag = 0) AND (dbo.SpeedInvoice.InvoiceType = 'D') " +
                    " ORDER BY dbo.SpeedInvoice.SpeedInvoiceId ";

                    // Dapper maps columns to SpeedInvoiceDTO by name, so the aliases CustomerName
                    // and LocationName must match property names on that DTO for those values to
                    // arrive.
                    MyReturn = conn.Query<SpeedInvoiceDTO>(S, new
                    {
                        UserId = UserId
                    }).ToList();
                }
            }
            catch (Exception)
            {
                MyReturn = new List<SpeedInvoiceDTO>();
            }
            return MyReturn;
        }

        /// <summary>
        /// لیست فاکتورهای سریع در حال ویرایش یک کاربر را بر اساس شماره کاربر بر می گرداند
        /// برای ورژن اندروید
        ///</summary>
        public List<int> FindMarketSpeedInvoiceIdForUserIdAndroidByDapper(int UserId)
        {
            // Same contract as the 'D' list above, applied to the user's InvoiceType 'S' rows:
            // StatusId 2, SaveFlag 0, ascending ids, and an empty list on error.
            List<int> MyReturn = new List<int>();
            try
            {
                using (IDbConnection conn = new SqlConnection(_ConSTR))
                {
                    // Differs from the earlier id query only in the InvoiceType literal 'S'.
                    string S = "select  TOP (100) PERCENT SpeedInvoiceId " +
                    " From SpeedInvoice " +
                    " where UserId=@UserId and StatusId=2 and SaveFlag=0 AND InvoiceType='S' " +
                    " Order By SpeedInvoiceId ";
                    MyReturn = conn.Query<int>(S, new
                    {
                        UserId = UserId
                    }).ToList();
                }
            }
            catch (Exception)
            {
                MyReturn = new List<int>();
            }
            return MyReturn;
        }

        /// <summary>
        /// سر فاکتور سریع را بر اساس شماره فاکتور سریع بر می گرداند
        ///</summary>
        public SpeedInvoiceDATA GetByIdByDapper(int SpeedInvoiceId)
        {
            // This placeholder is replaced by the query result. When no row matches,
            // FirstOrDefault leaves MyReturn null and the method returns null.
            SpeedInvoiceDATA MyReturn = new SpeedInvoiceDATA();
            // The helper DA objects are created up front but used only after the header row has
            // been read.
            SpeedInvoiceItemDA MySpeedInvoiceItemDA = new SpeedInvoiceItemDA();
            SpeedInvoiceAdjustmentDA MySpeedInvoiceAdjustmentDA = new SpeedInvoiceAdjustmentDA();
            RestInvoiceLocationDA MyRestInvoiceLocationDA = new RestInvoiceLocationDA();
            CustomerDA MyCustomerDA = new CustomerDA();
            UserDA MyUserDA = new UserDA();
            try
            {
                using (IDbConnection conn = new SqlConnection(_ConSTR))
                {
                    // Selects a subset of header columns, including myTimeStamp. Any property of
                    // SpeedInvoiceDATA without a selected column of the same name keeps the
                    // class's default; FNesieh and Fcart, for example, are not read here.
                    string S = " Select SpeedInvoiceId,CustomerId,UserId,StatusId,StartDate,StartTime,FNaghd, " +
                        " SubTotalPrice, " +
                        "   TotalPrice, DeskNumber, SaveFlag, LocationId, InvoiceType, FewGuest, Outer_Order, Description, SumMaliat, SumAvarez , " +
                        "myTimeStamp  from dbo.SpeedInvoice where SpeedInvoiceId=@SpeedInvoiceId ";


                    MyReturn = conn.Query<SpeedInvoiceDATA>(S, new
                    {
                        SpeedInvoiceId = SpeedInvoiceId
                    }).FirstOrDefault();
                }
            }
            catch (Exception ex)
            {
                // A database error is reported as null, the same as a missing row.
                MyReturn = null;
            }
            // Related data is loaded only once the header exists. Each lookup goes through its own
            // DA, keyed by the invoice id or by the header's foreign keys.
            if (MyReturn != null)
            {
                try
                {
                    MyReturn.theSpeedInvoiceItem = MySpeedInvoiceItemDA.FillSpeedInvoiceListByDapper(SpeedInvoiceId);
                    MyReturn.TheSpeedInvoiceAdjustment = MySpeedInvoiceAdjustmentDA.GetSpeedInvoiceAdjustmentBySpeedInvoiceIdByDapper(SpeedInvoiceId);
                    // Ids of 0 or less are treated as none. For such headers, TheLocation,
                    // TheCustomer and TheUser stay unset and no lookup runs.
                    if (MyReturn.LocationId > 0)
                    {
                        MyReturn.TheLocation = MyRestInvoiceLocationDA.GetByIdByDapper(MyReturn.LocationId);
                    }
                    if (MyReturn.CustomerId > 0)
                    {
                        MyReturn.TheCustomer = MyCustomerDA.GetByIdByDapper(MyReturn.CustomerId);
                    }
                    if (MyReturn.UserId > 0)
                    {
                        MyReturn.TheUser = MyUserDA.GetUserByIdByDapper(MyReturn.UserId);
                    }
                }
                catch (Exception ex)
                {
                    // If any related lookup throws, the partly filled header is discarded and the
                    // caller gets null. A non-null result has therefore had its item and
                    // adjustment lookups completed.
                    MyReturn = null;
                }
            }
            return MyReturn;
        }

        /// <summary>
        /// سرفاکتور سریع را بر اساس شماره فاکتور سریع بر می گرداند
        /// برای ورژن اندروید
        ///</summary>
        public SpeedInvoiceAndroidDATA GetByIdAndroidByDapper(int SpeedInvoiceId)
        {
            // Returns null when no row matches or when the query fails, because this initial
            // instance is always replaced.
            SpeedInvoiceAndroidDATA MyReturn = new SpeedInvoiceAndroidDATA();
            try
            {
                using (IDbConnection conn = new SqlConnection(_ConSTR))
                {
                    // Customer and Users are both INNER JOINed, so an invoice whose CustomerId or
                    // UserId has no matching row yields null even though the SpeedInvoice row
                    // exists. The location is optional, and its name defaults to ''.
                    // SpeedInvoiceId itself is not selected, so this query does not fill that
                    // property.
                    string S = "SELECT     dbo.SpeedInvoice.CustomerId, dbo.SpeedInvoice.UserId, dbo.SpeedInvoice.DeskNumber, dbo.SpeedInvoice.TotalDiscount, " +
                              "      dbo.SpeedInvoice.LocationId, dbo.SpeedInvoice.Outer_Order, dbo.SpeedInvoice.FewGuest, dbo.SpeedInvoice.StatusId, " +
                              "      dbo.Customer.FullName AS CustomerName, dbo.Users.UserName, ISNULL(dbo.RestInvoiceLocation.LocationName, '') AS LocationName , " +
                              " dbo.SpeedInvoice.SumMaliat, " +
                              " dbo.SpeedInvoice.SumAvarez " +
                              ",dbo.SpeedInvoice.Description  " +
                              "  FROM         dbo.SpeedInvoice INNER JOIN " +
                              "      dbo.Customer ON dbo.SpeedInvoice.CustomerId = dbo.Customer.CustomerId INNER JOIN " +
                              "      dbo.Users ON dbo.SpeedInvoice.UserId = dbo.Users.UserId LEFT OUTER JOIN " +
                              "      dbo.RestInvoiceLocation ON dbo.SpeedInvoice.LocationId = dbo.RestInvoiceLocation.LocationId " +
                              " where SpeedInvoiceId=@SpeedInvoiceId ";
                    MyReturn = conn.Query<SpeedInvoiceAndroidDATA>(S, new
                    {
                        SpeedInvoiceId = SpeedInvoiceId
                    }).FirstOrDefault();
                }
            }
            catch (Exception ex)
            {
                MyReturn = null;
            }
            return MyReturn;
        }

        /// <summary>
        /// بروز رسانی سر فاکتور فروش سریع
        /// برای ورژن اندروید
        ///</summary>
        public void UpdateForAndroidByDapper(SpeedInvoiceAndroidDATA myData)
        {
            // Unlike the insert, errors here are rethrown to the caller.
            try
            {
                using (IDbConnection conn = new SqlConnection(_ConSTR))
                {
                    // Rewrites every listed column of the row with the given SpeedInvoiceId.
                    // Columns outside the SET list (Bon, BonBes, SarfaslIdForBon, Personeli, RFID,
                    // BankAccountIdForCart) keep their stored values. An id that matches no row
                    // updates nothing and raises no error.
                    string S = "Update SpeedInvoice  set CustomerId=@CustomerId," +
                                             " InvoiceVasetehId=@InvoiceVasetehId,UserId=@UserId,StatusId=@StatusId," +
                                             " StartDate=@StartDate,StartTime=@StartTime, DeskNumber=@DeskNumber ,Outer_Order=@Outer_Order ," +
                                             " FNaghd=@FNaghd ,FNesieh=@FNesieh ,Fcart=@Fcart , SubTotalPrice=@SubTotalPrice ,TotalDiscount=@TotalDiscount ,TotalCharge=@TotalCharge ,TotalPrice=@TotalPrice , " +
                                             " Description=@Description ,TotalProduct=@TotalProduct , " +
                                             " SaveFlag=@SaveFlag  , InvoiceType=@InvoiceType, ShiftId=@ShiftId , LocationId=@LocationId , FewGuest=@FewGuest,GerdShodeh=@GerdShodeh,SumMaliat=@SumMaliat,SumAvarez=@SumAvarez " +
                                             " where SpeedInvoiceId=@SpeedInvoiceId ";
                    // GerdShodeh is always written as 0 here, whatever myData.GerdShodeh holds,
                    // whereas the insert stores the caller's value.
                    conn.Execute(S, new
                    {
                        CustomerId = myData.CustomerId,
                        InvoiceVasetehId = myData.InvoiceVasetehId,
                        UserId = myData.UserId,
                        StatusId = myData.StatusId,
                        StartDate = myData.StartDate,
                        StartTime = myData.StartTime,
                        DeskNumber = myData.DeskNumber,
                        Outer_Order = myData.Outer_Order,
                        FNaghd = myData.FNaghd,
                        FNesieh = myData.FNesieh,
                        Fcart = myData.Fcart,
                        SubTotalPrice = myData.SubTotalPrice,
                        TotalDiscount = myData.TotalDiscount,
                        TotalCharge = myData.TotalCharge,
                        TotalPrice = myData.TotalPrice,
                        Description = myData.Description,
                        TotalProduct = myData.TotalProduct,
                        SaveFlag = myData.SaveFlag,
                        InvoiceType = myData.InvoiceType,
                        ShiftId = myData.ShiftId,
                        LocationId = myData.LocationId,
                        FewGuest = myData.FewGuest,
                        GerdShodeh = 0,
                        SumMaliat = myData.SumMaliat,
                        SumAvarez = myData.SumAvarez,
                        SpeedInvoiceId = myData.SpeedInvoiceId
                    });
                }
            }
            catch (Exception ex)
            {
                // A bare throw rethrows the original exception with its stack trace intact.
                throw;
            }
        }

        /// <summary>
        /// دریافت شماره  سر فاکتور سریع تکراری
        ///</summary>
        public int GetRepeatedDeskNumberByDapper(int LocationId, int DeskNumber)
        {
            // 0 means no matching invoice, because QueryFirstOrDefault<int> returns default(int)
            // when the query yields no rows.
            int MyReturn = 0;
            try
            {
                using (IDbConnection conn = new SqlConnection(_ConSTR))
                {
                    // Looks for an invoice with StatusId 2 and Outer_Order 0 at the given location
                    // and desk number. There is no ORDER BY, so when several rows match, the
                    // server decides which id comes first. Example: LocationId 3 and DeskNumber 7
                    // with one such row of id 88 returns 88; with none, it returns 0.
                    string S = "SELECT     SpeedInvoiceId " +
                   " FROM         dbo.SpeedInvoice " +
                   " WHERE     (StatusId = 2) AND (Outer_Order = 0) AND " +
                   " (LocationId = @LocationId) AND (DeskNumber = @DeskNumber) ";

                    MyReturn = conn.QueryFirstOrDefault<int>(S, new
                    {
                        LocationId = LocationId,
                        DeskNumber = DeskNumber
                    });
                }
            }
            catch (Exception) { throw; }
            return MyReturn;
        }

        /// <summary>
        /// وضعیت فاکتور سریع را بر اساس شماره آن بر می گرداند
        ///</summary>
        public int GetStatusIdByDapper(int SpeedInvoiceId)
        {
            // Starts at 1 and keeps that value whenever the query fails. QuerySingle throws when
            // the id matches no row or more than one, so a missing invoice also reports status 1.
            int MyReturn = 1;
            try
            {
                using (IDbConnection conn = new SqlConnection(_ConSTR))
                {
                    string S = "SELECT     StatusId " +
                  " FROM         dbo.SpeedInvoice " +
                  " WHERE    (SpeedInvoiceId = @SpeedInvoiceId) ";

                    MyReturn = conn.QuerySingle<int>(S, new
                    {
                        SpeedInvoiceId = SpeedInvoiceId
                    });
                }
            }
            catch (Exception) { }
            return MyReturn;
        }

        /// <summary>
        /// جابجایی فاکتور میز/اتاق
        ///</summary>
        public string ChangeLocationOfSpeedInvoice(int SpeedInvoiceId, int LocationId, int DeskNumber)
        {
            // Returns an empty string on success and the exception message on failure.
            string MyReturn = "";
            try
            {
                using (IDbConnection conn = new SqlConnection(_ConSTR))
                {
                    // Moves only LocationId and DeskNumber and does not check here whether the
                    // target desk is occupied; GetRepeatedDeskNumberByDapper is the query in this
                    // class that finds an invoice at a desk. An unknown SpeedInvoiceId updates no
                    // row and still returns success.
                    string S = "update SpeedInvoice set LocationId=@LocationId,DeskNumber=@DeskNumber " +
                " where SpeedInvoiceId=@SpeedInvoiceId";
                    conn.Execute(S, new
                    {
                        LocationId = LocationId,
                        DeskNumber = DeskNumber,
                        SpeedInvoiceId = SpeedInvoiceId
                    });
                }
            }
            catch (Exception ex)
            {
                MyReturn = ex.Message;
            }
            return MyReturn;
        }

        /// <summary>
        /// دریافت وضعیت تغییر فاکتور سریع
        ///</summary>
        public bool GetStatuOfEdittingByDapper(int SpeedInvoiceId)
        {
            // Returns false both when Editting is false and when the query fails, including for a
            // missing row: QuerySingle throws on zero rows and the empty catch keeps the default.
            bool MyReturn = false;
            try
            {
                using (IDbConnection conn = new SqlConnection(_ConSTR))
                {
                    string S = " Select Editting from SpeedInvoice " +
                 " where SpeedInvoiceId=@SpeedInvoiceId ";

                    MyReturn = conn.QuerySingle<bool>(S, new
                    {
                        SpeedInvoiceId = SpeedInvoiceId
                    });
                }
            }
            catch (Exception) { }
            return MyReturn;
        }

        /// <summary>
        /// دیتاست پرینت فاکتور فروش سریع
        ///</summary>
        public speedInvoiceD_DataSet GetInvoiceDGridDtos(int SpeedInvoiceId)
        {
            // Builds speedInvoiceD_DataSet in four steps, each on its own connection. The steps
            // are the header row, the customer row, the item rows with their derived columns, and
            // finally one adjustments row.
            SpeedInvoiceAdjustmentDA AdjustmentDA = new SpeedInvoiceAdjustmentDA();
            CommonDA CommonDA = new CommonDA();
            KalamDA KalamDA = new KalamDA();
            CustomerDA CustomerDA = new CustomerDA();
            SoftwareSettingDA SoftwareSettingDA = new SoftwareSettingDA();
            // The _Kit setting is read once before the item loop. If it contains the text
            // ShahreBazi, item rows also get a TimeWork value computed from their FirstTime and
            // EndTime.
            string _kit = SoftwareSettingDA.GetStringByNameByDapper("_Kit");


            // The typed dataset supplies the named tables. Each Fill adds rows to the table whose
            // name it is given, and the last section writes into the adjustments table by name.
            speedInvoiceD_DataSet MyReturn = new speedInvoiceD_DataSet();

            using (SqlConnection SqlConnection1 = new SqlConnection(_ConSTR))
            {
                using (SqlCommand SqlSelectCommand1 = new SqlCommand())
                {
                    SqlSelectCommand1.Connection = SqlConnection1;
                    SqlSelectCommand1.CommandType = CommandType.Text;
                    // TotalPrice comes back already summed with SumMaliat and SumAvarez, which are
                    // also returned on their own; for example 100000 plus 9000 plus 0 prints
                    // 109000. TotalBarcode and Kalam come back as '' so the row has those columns
                    // to overwrite below. PeikName is the Customer name of the linked VasetehId,
                    // or '' when there is none. More than one linked row would give more than one
                    // header row, and only Rows[0] is used later.
                    SqlSelectCommand1.CommandText = "SELECT     dbo.SpeedInvoice.SpeedInvoiceId, dbo.SpeedInvoice.CustomerId, dbo.Users.UserName, dbo.SpeedInvoice.StartDate, dbo.SpeedInvoice.FNaghd, dbo.SpeedInvoice.Fcart, " +
" dbo.SpeedInvoice.FNesieh, dbo.SpeedInvoice.Bon, dbo.SpeedInvoice.SubTotalPrice, dbo.SpeedInvoice.TotalDiscount, dbo.SpeedInvoice.TotalCharge,  " +
" dbo.SpeedInvoice.TotalPrice + dbo.SpeedInvoice.SumMaliat + dbo.SpeedInvoice.SumAvarez AS TotalPrice, dbo.SpeedInvoice.TotalProduct, dbo.SpeedInvoice.SumMaliat,  " +
" dbo.SpeedInvoice.SumAvarez, dbo.SpeedInvoice.StartTime, dbo.SpeedInvoice.Description, dbo.SpeedInvoice.BonBes, dbo.SpeedInvoice.Outer_Order, dbo.SpeedInvoice.DeskNumber,  " +
" dbo.SpeedInvoice.FewGuest, ISNULL(Peik.FullName, '') AS PeikName, ISNULL(dbo.RestInvoiceLocation.LocationName, '') AS LocationName, '' AS TotalBarcode, '' AS Kalam " +
" FROM dbo.SpeedInvoice INNER JOIN " +
" dbo.Users ON dbo.SpeedInvoice.UserId = dbo.Users.UserId LEFT OUTER JOIN " +
" dbo.RestInvoiceLocation ON dbo.SpeedInvoice.LocationId = dbo.RestInvoiceLocation.LocationId LEFT OUTER JOIN " +
" dbo.SpeedInvoiceVaseteh ON dbo.SpeedInvoice.SpeedInvoiceId = dbo.SpeedInvoiceVaseteh.SpeedInvoiceId LEFT OUTER JOIN " +
" dbo.Customer AS Peik ON dbo.SpeedInvoiceVaseteh.VasetehId = Peik.CustomerId " +
" WHERE (dbo.SpeedInvoice.SpeedInvoiceId = @SpeedInvoiceId) ";

                    SqlSelectCommand1.Parameters.Clear();
                    // AddWithValue infers the SQL parameter type from the int argument.
                    SqlSelectCommand1.Parameters.AddWithValue("@SpeedInvoiceId", SpeedInvoiceId);
                    try
                    {
                        SqlConnection1.Open();
                        using (SqlDataAdapter sda = new SqlDataAdapter(SqlSelectCommand1))
                        {
                            sda.SelectCommand = SqlSelectCommand1;
                            // A CommandTimeout of 0 lets the fill wait without limit.
                            sda.SelectCommand.CommandTimeout = 0;
                            // The connection is already open, so Fill leaves it open and the using
                            // block closes it. A failure in this header step is rethrown, because
                            // every later step reads the header row.
                            sda.Fill(MyReturn, "اطلاعات فاکتور");
                        }

                    }
                    catch (Exception ex)
                    {
                        throw;
                    }
                }
            }

            // Everything below reads Rows[0]. If the id matched no SpeedInvoice row, or its user
            // row is missing because of the INNER JOIN to Users, the table is empty and this line
            // throws.
            DateTime MyDate = Convert.ToDateTime(MyReturn.Tables["اطلاعات فاکتور"].Rows[0]["StartDate"]);
            string MyTime = Convert.ToString(MyReturn.Tables["اطلاعات فاکتور"].Rows[0]["StartTime"]);
            // The Substring calls below depend on fixed positions. The converted date must have
            // the year in characters 0-3, the month in 5-6 and the day in 8-9, with one separator
            // between parts. StartTime must have the hour at 0-1, minutes at 3-4 and seconds at
            // 6-7.
            string ShamsiDate = CommonDA.MiladiToShamsi(MyDate);

            string Year = ShamsiDate.Substring(0, 4);//سال
            string Month = ShamsiDate.Substring(5, 2);//ماه
            string Day = ShamsiDate.Substring(8, 2); //روز
            string InvoiceNumber = SpeedInvoiceId.ToString(); //شماره فاکتور
            string Hour = MyTime.Substring(0, 2);//ساعت
            string Minute = MyTime.Substring(3, 2);//دقيقه
            string Second = MyTime.Substring(6, 2);//ثانيه
            string Time = Hour + Minute + Second;
            // The barcode concatenates year, month, day, hour, minute, second and then the invoice
            // id, with no separators. Example: a date yielding YYYY, MM, DD, a time of 14:30:15
            // and invoice 57 give YYYYMMDD14301557, so the length grows with the id's digit count.
            string TotalBarcode = Year + Month + Day + Time + InvoiceNumber;

            MyReturn.Tables["اطلاعات فاکتور"].Rows[0]["TotalBarcode"] = TotalBarcode;

            //کالام
            string Kalam = KalamDA.GetKalam();
            // The text from KalamDA.GetKalam is stored on the header row unchanged.
            MyReturn.Tables["اطلاعات فاکتور"].Rows[0]["Kalam"] = Kalam;
            //کالام

            int CustomerId = Convert.ToInt32(MyReturn.Tables["اطلاعات فاکتور"].Rows[0]["CustomerId"]);

            #region طرف حساب
            // Reads the customer named by the header's CustomerId. Errors in this step are
            // swallowed and leave the customer table empty.
            using (SqlConnection SqlConnection2 = new SqlConnection(_ConSTR))
            {
                using (SqlCommand SqlSelectCommand2 = new SqlCommand())
                {
                    SqlSelectCommand2.Connection = SqlConnection2;
                    SqlSelectCommand2.CommandType = CommandType.Text;
                    // Mandeh is selected as the literal 0.0 only to give the column a slot; its
                    // real value is set from CustomerDA.RetMandehHesab afterwards. The LEFT JOIN
                    // to City keeps customers without a matching city, and ISNULL turns the state
                    // and city names into ''.
                    SqlSelectCommand2.CommandText = "SELECT     dbo.Customer.CustomerId, dbo.Customer.CustomerCode, dbo.Customer.FullName AS CustomerName, dbo.Customer.AliasName, dbo.Customer.Address, dbo.Customer.OfficeTel, dbo.Customer.OfficeMobile, " +
  " dbo.Customer.FaxNo, dbo.Customer.EconomicCode, dbo.Customer.NationCode, dbo.Customer.Email, dbo.Customer.WebSite, 0.0 AS Mandeh, dbo.Customer.CodePosti, ISNULL(dbo.City.StateName, " +
  " '') AS StateName, ISNULL(dbo.City.CityName, '') AS CityName " +
  " FROM dbo.Customer LEFT OUTER JOIN " +
  " dbo.City ON dbo.Customer.CityCode = dbo.City.CityCode " +
  " WHERE(dbo.Customer.CustomerId = @CustomerId) ";

                    SqlSelectCommand2.Parameters.Clear();
                    SqlSelectCommand2.Parameters.AddWithValue("@CustomerId", CustomerId);
                    try
                    {
                        SqlConnection2.Open();
                        using (SqlDataAdapter sda = new SqlDataAdapter(SqlSelectCommand2))
                        {
                            sda.SelectCommand = SqlSelectCommand2;
                            sda.SelectCommand.CommandTimeout = 0;
                            sda.Fill(MyReturn, "اطلاعات طرف حساب");
                        }

                    }
                    catch (Exception ex)
                    {
                    }
                }
            }

            // The balance comes from a separate CustomerDA call rather than from the query above.
            decimal Mandeh = CustomerDA.RetMandehHesab(CustomerId);

            // If the customer fill failed or found no row, the table is empty and Rows[0] throws
            // here, so the whole method fails.
            MyReturn.Tables["اطلاعات طرف حساب"].Rows[0]["Mandeh"] = Mandeh;


            #endregion طرف حساب
            #region اقلام فاکتور

            // Errors in the item query are swallowed, leaving the item table empty and giving the
            // loop below nothing to process.
            using (SqlConnection sc = new SqlConnection(_ConSTR))
            {
                using (SqlCommand sm = new SqlCommand())
                {
                    sm.Connection = sc;
                    sm.CommandType = CommandType.Text;
                    // Every join (Anbar, Product_Anbar, Product, both product groups, both UOM
                    // rows) is INNER, so an item missing any of these links is left out of the
                    // print. NULL FirstTime and EndTime become '', which the ShahreBazi branch
                    // checks. TimeWork, JozPrice, UnitMoadel and UnitPriceAfterDiscount are
                    // literal placeholders overwritten per row below.
                    sm.CommandText =
                     " SELECT     dbo.SpeedInvoiceItem.SpeedInvoiceItemId, dbo.SpeedInvoiceItem.SpeedInvoiceId, dbo.Anbar.AnbarName, dbo.ProductMainGroup.ProductMainGroupName, dbo.ProductSubGroup.ProductSubGroupName, " +
                   " dbo.SpeedInvoiceItem.ProductCode, dbo.Product.ProductFanniCode, dbo.Product.ProductName, dbo.UOM.UOMName AS BaseUOMName, UOM_1.UOMName, dbo.SpeedInvoiceItem.FewInUOM, " +
                   " dbo.SpeedInvoiceItem.Few, dbo.SpeedInvoiceItem.Price, dbo.SpeedInvoiceItem.DiscountPercent, dbo.SpeedInvoiceItem.DiscountValue, dbo.SpeedInvoiceItem.SubTotalPrice, dbo.SpeedInvoiceItem.Maliat, dbo.SpeedInvoiceItem.Avarez,  " +
                   " dbo.SpeedInvoiceItem.TotalPrice, dbo.SpeedInvoiceItem.Description,  ISNULL(dbo.SpeedInvoiceItem.FirstTime,'') AS FirstTime , ISNULL(dbo.SpeedInvoiceItem.EndTime,'') AS EndTime , '' AS TimeWork, " +
                   "     0 AS JozPrice, '' AS UnitMoadel, 0 AS UnitPriceAfterDiscount, " +
                   " dbo.Product.PlaceId, dbo.Product.KitchenId " +
                   " FROM dbo.SpeedInvoiceItem INNER JOIN " +
                   " dbo.Anbar ON dbo.SpeedInvoiceItem.AnbarId = dbo.Anbar.AnbarId INNER JOIN " +
                   " dbo.Product_Anbar ON dbo.SpeedInvoiceItem.AnbarId = dbo.Product_Anbar.AnbarId AND dbo.SpeedInvoiceItem.ProductId = dbo.Product_Anbar.ProductId " +
                   " INNER JOIN " +
                   " dbo.Product ON dbo.Product_Anbar.ProductId = dbo.Product.ProductId INNER JOIN " +
                   " dbo.ProductSubGroup ON dbo.Product.ProductSubGroupId = dbo.ProductSubGroup.ProductSubGroupId INNER JOIN " +
                   " dbo.ProductMainGroup ON dbo.ProductSubGroup.ProductMainGroupId = dbo.ProductMainGroup.ProductMainGroupId INNER JOIN " +
                   " dbo.UOM ON dbo.SpeedInvoiceItem.BaseUOMId = dbo.UOM.UOMId INNER JOIN " +
                   " dbo.UOM AS UOM_1 ON dbo.SpeedInvoiceItem.UOMId = UOM_1.UOMId " +
                   " Where (dbo.SpeedInvoiceItem.SpeedInvoiceId=@SpeedInvoiceId) ";

                    sm.Parameters.Clear();
                    sm.Parameters.AddWithValue("@SpeedInvoiceId", SpeedInvoiceId);
                    try
                    {
                        sc.Open();
                        using (SqlDataAdapter sda = new SqlDataAdapter(sm))
                        {
                            sda.SelectCommand = sm;
                            sda.SelectCommand.CommandTimeout = 0;
                            sda.Fill(MyReturn, "اطلاعات اقلام فاکتور");
                        }

                    }
                    catch (Exception ex)
                    {
                    }
                }
            }
            // Fills each item row's derived columns from its stored quantity, unit factor, price
            // and discount.
            for (int i = 0; i < MyReturn.Tables["اطلاعات اقلام فاکتور"].Rows.Count; i++)
            {
                decimal Few = Convert.ToDecimal(MyReturn.Tables["اطلاعات اقلام فاکتور"].Rows[i]["Few"]);
                decimal FewInUOM = Convert.ToDecimal(MyReturn.Tables["اطلاعات اقلام فاکتور"].Rows[i]["FewInUOM"]);
                string BaseUOMName = Convert.ToString(MyReturn.Tables["اطلاعات اقلام فاکتور"].Rows[i]["BaseUOMName"]);
                decimal Price = Convert.ToDecimal(MyReturn.Tables["اطلاعات اقلام فاکتور"].Rows[i]["Price"]);
                decimal DiscountValue = Convert.ToDecimal(MyReturn.Tables["اطلاعات اقلام فاکتور"].Rows[i]["DiscountValue"]);
                decimal Maliat = Convert.ToDecimal(MyReturn.Tables["اطلاعات اقلام فاکتور"].Rows[i]["Maliat"]);
                decimal Avarez = Convert.ToDecimal(MyReturn.Tables["اطلاعات اقلام فاکتور"].Rows[i]["Avarez"]);

                // UnitMoadel is the quantity in base units: Few times FewInUOM, formatted by
                // CommonDA.FixedMyNumber, then a space and the base unit's name. Example: Few 3
                // and FewInUOM 12 give the formatted 36 followed by the unit name.
                MyReturn.Tables["اطلاعات اقلام فاکتور"].Rows[i]["UnitMoadel"] = CommonDA.FixedMyNumber(Convert.ToString(Few * FewInUOM)) + " " + BaseUOMName;
                // JozPrice is the price per base unit; Price 120 with FewInUOM 12 gives 10. Both
                // operands are decimal, so a FewInUOM of 0 throws DivideByZeroException and ends
                // the method.
                MyReturn.Tables["اطلاعات اقلام فاکتور"].Rows[i]["JozPrice"] = (Price / FewInUOM);
                // UnitPriceAfterDiscount spreads the row discount over the quantity; Price 100,
                // DiscountValue 30 and Few 3 give 100 - 10 = 90. A Few of 0 throws
                // DivideByZeroException in the same way.
                MyReturn.Tables["اطلاعات اقلام فاکتور"].Rows[i]["UnitPriceAfterDiscount"] = (Price - (DiscountValue / Few));

                // TimeWork is computed only when the _Kit setting contains ShahreBazi; otherwise
                // it keeps the query's ''.
                if (_kit.IndexOf("ShahreBazi") >= 0)
                {
                    String FirstTimeString = Convert.ToString(MyReturn.Tables["اطلاعات اقلام فاکتور"].Rows[i]["FirstTime"]);
                    String EndTimeString = Convert.ToString(MyReturn.Tables["اطلاعات اقلام فاکتور"].Rows[i]["EndTime"]);

                    // An item missing either time gets an empty TimeWork, and no parse is
                    // attempted.
                    if (FirstTimeString == "" || EndTimeString == "")
                    {
                        MyReturn.Tables["اطلاعات اقلام فاکتور"].Rows[i]["TimeWork"] = "";
                    }
                    else
                    {
                        // TimeSpan.Parse reads the stored values as time-of-day strings. A value
                        // it cannot parse throws and ends the whole method.
                        TimeSpan FirstTime = TimeSpan.Parse(FirstTimeString);
                        TimeSpan EndTime = TimeSpan.Parse(EndTimeString);
                        TimeSpan TimeDifference = EndTime - FirstTime;
                        // TimeWork is the elapsed minutes multiplied by Few. For example, 10:00 to
                        // 11:30 is 1.5 hours, so Few 2 gives 60 × 2 × 1.5 = 180.
                        string TimeWork = CommonDA.FixedMyNumber((60 * Few * Convert.ToDecimal(TimeDifference.TotalHours)).ToString());

                        // An end time earlier than the start is treated as a session that ran past
                        // midnight. The plain difference would be negative, so the two times are
                        // placed on today and tomorrow instead.
                        if (EndTime < FirstTime)
                        {
                            //چرا که از نیمه شب گذشته است
                            DateTime today = DateTime.Now;
                            DateTime tomorrow = today.AddDays(1);
                            // These DateTimes take only hours and minutes from the strings and set
                            // seconds to 0, so each string must start with HH:mm. Example: start
                            // 23:30 and end 00:15 give 45 minutes, so Few 1 yields 45 instead of
                            // the -1395 from the plain difference. DateTime.Now matters only for
                            // the one-day gap.
                            DateTime myToday = new DateTime(today.Year, today.Month, today.Day, Convert.ToInt32(FirstTimeString.Substring(0, 2)), Convert.ToInt32(FirstTimeString.Substring(3, 2)), 0);
                            DateTime myTomorrow = new DateTime(tomorrow.Year, tomorrow.Month, tomorrow.Day, Convert.ToInt32(EndTimeString.Substring(0, 2)), Convert.ToInt32(EndTimeString.Substring(3, 2)), 0);
                            TimeWork = CommonDA.FixedMyNumber((60 * Few * Convert.ToDecimal(myTomorrow.Subtract(myToday).TotalHours)).ToString());
                            MyReturn.Tables["اطلاعات اقلام فاکتور"].Rows[i]["TimeWork"] = TimeWork;
                        }
                        // TimeWork receives either the same-day value or the past-midnight value
                        // computed above.
                        MyReturn.Tables["اطلاعات اقلام فاکتور"].Rows[i]["TimeWork"] = TimeWork;


                    }



                }
            }
            #endregion اقلام فاکتور

            #region اضافات و کسورات فاکتور
            DataRow newRow;
            // The sums for adjustment models 1, 2 and 3 go into the Service, Afzoodeh and Discount
            // columns of a single row. That row is the only one this method adds to the
            // adjustments table.
            decimal Service = AdjustmentDA.GetSpeedInvoiceAdjustmentAmountByModel(SpeedInvoiceId, 1);
            decimal Afzoodeh = AdjustmentDA.GetSpeedInvoiceAdjustmentAmountByModel(SpeedInvoiceId, 2);
            decimal Discount = AdjustmentDA.GetSpeedInvoiceAdjustmentAmountByModel(SpeedInvoiceId, 3);

            newRow = MyReturn.Tables["اضافات و کسورات فاکتور"].NewRow();
            newRow["SpeedInvoiceId"] = SpeedInvoiceId;
            newRow["Service"] = Service;
            newRow["Afzoodeh"] = Afzoodeh;
            newRow["Discount"] = Discount;
            // NewRow only creates a detached row with the table's schema; Rows.Add is what puts it
            // into the dataset.
            MyReturn.Tables["اضافات و کسورات فاکتور"].Rows.Add(newRow);
            #endregion اضافات و کسورات فاکتور

            // Reaching this point means the header and customer rows exist; the item table may
            // still be empty if its query failed.
            return MyReturn;
        }

        /// <summary>
        /// دیتاست پرینت فاکتور فروش سریع
        ///</summary>
        public SpeedInvoiceS_DataSet GetInvoiceSGridDtos(int SpeedInvoiceId)
        {
            // Same four-step build as GetInvoiceDGridDtos, but into SpeedInvoiceS_DataSet with
            // narrower header and item queries. The barcode, balance, derived item columns,
            // ShahreBazi TimeWork and adjustment row are computed exactly as in that method.
            SpeedInvoiceAdjustmentDA AdjustmentDA = new SpeedInvoiceAdjustmentDA();
            CommonDA CommonDA = new CommonDA();
            KalamDA KalamDA = new KalamDA();
            CustomerDA CustomerDA = new CustomerDA();
            SoftwareSettingDA SoftwareSettingDA = new SoftwareSettingDA();
            string _kit = SoftwareSettingDA.GetStringByNameByDapper("_Kit");

            SpeedInvoiceS_DataSet MyReturn = new SpeedInvoiceS_DataSet();

            using (SqlConnection SqlConnection1 = new SqlConnection(_ConSTR))
            {
                using (SqlCommand SqlSelectCommand1 = new SqlCommand())
                {
                    SqlSelectCommand1.Connection = SqlConnection1;
                    SqlSelectCommand1.CommandType = CommandType.Text;
                    // This header omits DeskNumber, FewGuest, LocationName and PeikName and joins
                    // only Users, so one row comes back when both the invoice and its user exist.
                    // TotalPrice is again the stored total plus SumMaliat and SumAvarez.
                    SqlSelectCommand1.CommandText = "SELECT     dbo.SpeedInvoice.SpeedInvoiceId, dbo.SpeedInvoice.CustomerId, dbo.Users.UserName, dbo.SpeedInvoice.StartDate, dbo.SpeedInvoice.FNaghd, dbo.SpeedInvoice.Fcart, " +
" dbo.SpeedInvoice.FNesieh, dbo.SpeedInvoice.Bon, dbo.SpeedInvoice.SubTotalPrice, dbo.SpeedInvoice.TotalDiscount, dbo.SpeedInvoice.TotalCharge,  " +
" dbo.SpeedInvoice.TotalPrice + dbo.SpeedInvoice.SumMaliat + dbo.SpeedInvoice.SumAvarez AS TotalPrice, dbo.SpeedInvoice.TotalProduct, dbo.SpeedInvoice.SumMaliat,  " +
" dbo.SpeedInvoice.SumAvarez, dbo.SpeedInvoice.StartTime, dbo.SpeedInvoice.Description, dbo.SpeedInvoice.BonBes, dbo.SpeedInvoice.Outer_Order, '' AS TotalBarcode, '' AS Kalam " +
" FROM dbo.SpeedInvoice INNER JOIN " +
" dbo.Users ON dbo.SpeedInvoice.UserId = dbo.Users.UserId " +
" WHERE (dbo.SpeedInvoice.SpeedInvoiceId = @SpeedInvoiceId) ";

                    SqlSelectCommand1.Parameters.Clear();
                    SqlSelectCommand1.Parameters.AddWithValue("@SpeedInvoiceId", SpeedInvoiceId);
                    try
                    {
                        SqlConnection1.Open();
                        using (SqlDataAdapter sda = new SqlDataAdapter(SqlSelectCommand1))
                        {
                            sda.SelectCommand = SqlSelectCommand1;
                            sda.SelectCommand.CommandTimeout = 0;
                            sda.Fill(MyReturn, "اطلاعات فاکتور");
                        }

                    }
                    catch (Exception ex)
                    {
                        // As in the D builder, a failure in the header step is rethrown.
                        throw;
                    }
                }
            }

            // An empty header table, caused by an unknown id or a missing user row, makes this
            // Rows[0] access throw.
            DateTime MyDate = Convert.ToDateTime(MyReturn.Tables["اطلاعات فاکتور"].Rows[0]["StartDate"]);
            string MyTime = Convert.ToString(MyReturn.Tables["اطلاعات فاکتور"].Rows[0]["StartTime"]);
            string ShamsiDate = CommonDA.MiladiToShamsi(MyDate);

            string Year = ShamsiDate.Substring(0, 4);//سال
            string Month = ShamsiDate.Substring(5, 2);//ماه
            string Day = ShamsiDate.Substring(8, 2); //روز
            string InvoiceNumber = SpeedInvoiceId.ToString(); //شماره فاکتور
            string Hour = MyTime.Substring(0, 2);//ساعت
            string Minute = MyTime.Substring(3, 2);//دقيقه
            string Second = MyTime.Substring(6, 2);//ثانيه
            string Time = Hour + Minute + Second;
            // Same barcode layout as the D builder: converted year, month and day, then hour,
            // minute, second and the invoice id, all without separators.
            string TotalBarcode = Year + Month + Day + Time + InvoiceNumber;

            MyReturn.Tables["اطلاعات فاکتور"].Rows[0]["TotalBarcode"] = TotalBarcode;

            //کالام
            string Kalam = KalamDA.GetKalam();
            MyReturn.Tables["اطلاعات فاکتور"].Rows[0]["Kalam"] = Kalam;
            //کالام




            int CustomerId = Convert.ToInt32(MyReturn.Tables["اطلاعات فاکتور"].Rows[0]["CustomerId"]);

            #region طرف حساب
            // The customer step matches the D builder: errors are swallowed and Mandeh is a 0.0
            // placeholder.
            using (SqlConnection SqlConnection2 = new SqlConnection(_ConSTR))
            {
                using (SqlCommand SqlSelectCommand2 = new SqlCommand())
                {
                    SqlSelectCommand2.Connection = SqlConnection2;
                    SqlSelectCommand2.CommandType = CommandType.Text;
                    SqlSelectCommand2.CommandText = "SELECT     dbo.Customer.CustomerId, dbo.Customer.CustomerCode, dbo.Customer.FullName AS CustomerName, dbo.Customer.AliasName, dbo.Customer.Address, dbo.Customer.OfficeTel, dbo.Customer.OfficeMobile, " +
  " dbo.Customer.FaxNo, dbo.Customer.EconomicCode, dbo.Customer.NationCode, dbo.Customer.Email, dbo.Customer.WebSite, 0.0 AS Mandeh, dbo.Customer.CodePosti, ISNULL(dbo.City.StateName, " +
  " '') AS StateName, ISNULL(dbo.City.CityName, '') AS CityName " +
  " FROM dbo.Customer LEFT OUTER JOIN " +
  " dbo.City ON dbo.Customer.CityCode = dbo.City.CityCode " +
  " WHERE(dbo.Customer.CustomerId = @CustomerId) ";

                    SqlSelectCommand2.Parameters.Clear();
                    SqlSelectCommand2.Parameters.AddWithValue("@CustomerId", CustomerId);
                    try
                    {
                        SqlConnection2.Open();
                        using (SqlDataAdapter sda = new SqlDataAdapter(SqlSelectCommand2))
                        {
                            sda.SelectCommand = SqlSelectCommand2;
                            sda.SelectCommand.CommandTimeout = 0;
                            sda.Fill(MyReturn, "اطلاعات طرف حساب");
                        }

                    }
                    catch (Exception ex)
                    {
                    }
                }
            }

            decimal Mandeh = CustomerDA.RetMandehHesab(CustomerId);

            // Throws when the customer table is empty, as in the D builder.
            MyReturn.Tables["اطلاعات طرف حساب"].Rows[0]["Mandeh"] = Mandeh;


            #endregion طرف حساب
            #region اقلام فاکتور

            using (SqlConnection sc = new SqlConnection(_ConSTR))
            {
                using (SqlCommand sm = new SqlCommand())
                {
                    sm.Connection = sc;
                    sm.CommandType = CommandType.Text;
                    // Same joins and placeholders as the D item query, but without PlaceId and
                    // KitchenId.
                    sm.CommandText =
                    " SELECT     dbo.SpeedInvoiceItem.SpeedInvoiceItemId, dbo.SpeedInvoiceItem.SpeedInvoiceId, dbo.Anbar.AnbarName, dbo.ProductMainGroup.ProductMainGroupName, dbo.ProductSubGroup.ProductSubGroupName, " +
                  " dbo.SpeedInvoiceItem.ProductCode, dbo.Product.ProductFanniCode, dbo.Product.ProductName, dbo.UOM.UOMName AS BaseUOMName, UOM_1.UOMName, dbo.SpeedInvoiceItem.FewInUOM, " +
                  " dbo.SpeedInvoiceItem.Few, dbo.SpeedInvoiceItem.Price, dbo.SpeedInvoiceItem.DiscountPercent, dbo.SpeedInvoiceItem.DiscountValue, dbo.SpeedInvoiceItem.SubTotalPrice, dbo.SpeedInvoiceItem.Maliat, dbo.SpeedInvoiceItem.Avarez,  " +
                  " dbo.SpeedInvoiceItem.TotalPrice, dbo.SpeedInvoiceItem.Description,  ISNULL(dbo.SpeedInvoiceItem.FirstTime,'') AS FirstTime , ISNULL(dbo.SpeedInvoiceItem.EndTime,'') AS EndTime , '' AS TimeWork, " +
                  "     0 AS JozPrice, '' AS UnitMoadel, 0 AS UnitPriceAfterDiscount " +
                  " FROM dbo.SpeedInvoiceItem INNER JOIN " +
                  " dbo.Anbar ON dbo.SpeedInvoiceItem.AnbarId = dbo.Anbar.AnbarId INNER JOIN " +
                  " dbo.Product_Anbar ON dbo.SpeedInvoiceItem.AnbarId = dbo.Product_Anbar.AnbarId AND dbo.SpeedInvoiceItem.ProductId = dbo.Product_Anbar.ProductId " +
                  " INNER JOIN " +
                  " dbo.Product ON dbo.Product_Anbar.ProductId = dbo.Product.ProductId INNER JOIN " +
                  " dbo.ProductSubGroup ON dbo.Product.ProductSubGroupId = dbo.ProductSubGroup.ProductSubGroupId INNER JOIN " +
                  " dbo.ProductMainGroup ON dbo.ProductSubGroup.ProductMainGroupId = dbo.ProductMainGroup.ProductMainGroupId INNER JOIN " +
                  " dbo.UOM ON dbo.SpeedInvoiceItem.BaseUOMId = dbo.UOM.UOMId INNER JOIN " +
                  " dbo.UOM AS UOM_1 ON dbo.SpeedInvoiceItem.UOMId = UOM_1.UOMId " +
                  " Where (dbo.SpeedInvoiceItem.SpeedInvoiceId=@SpeedInvoiceId) ";

                    sm.Parameters.Clear();
                    sm.Parameters.AddWithValue("@SpeedInvoiceId", SpeedInvoiceId);
                    try
                    {
                        sc.Open();
                        using (SqlDataAdapter sda = new SqlDataAdapter(sm))
                        {
                            sda.SelectCommand = sm;
                            sda.SelectCommand.CommandTimeout = 0;
                            sda.Fill(MyReturn, "اطلاعات اقلام فاکتور");
                        }

                    }
                    catch (Exception ex)
                    {
                    }
                }
            }

            // The derived columns follow the D builder: base-unit quantity text, price per base
            // unit, unit price after discount, and the ShahreBazi TimeWork in minutes times Few.
            // Zero divisors throw in the same way.
            for (int i = 0; i < MyReturn.Tables["اطلاعات اقلام فاکتور"].Rows.Count; i++)
            {
                decimal Few = Convert.ToDecimal(MyReturn.Tables["اطلاعات اقلام فاکتور"].Rows[i]["Few"]);
                decimal FewInUOM = Convert.ToDecimal(MyReturn.Tables["اطلاعات اقلام فاکتور"].Rows[i]["FewInUOM"]);
                string BaseUOMName = Convert.ToString(MyReturn.Tables["اطلاعات اقلام فاکتور"].Rows[i]["BaseUOMName"]);
                decimal Price = Convert.ToDecimal(MyReturn.Tables["اطلاعات اقلام فاکتور"].Rows[i]["Price"]);
                decimal DiscountValue = Convert.ToDecimal(MyReturn.Tables["اطلاعات اقلام فاکتور"].Rows[i]["DiscountValue"]);
                decimal Maliat = Convert.ToDecimal(MyReturn.Tables["اطلاعات اقلام فاکتور"].Rows[i]["Maliat"]);
                decimal Avarez = Convert.ToDecimal(MyReturn.Tables["اطلاعات اقلام فاکتور"].Rows[i]["Avarez"]);

                MyReturn.Tables["اطلاعات اقلام فاکتور"].Rows[i]["UnitMoadel"] = CommonDA.FixedMyNumber(Convert.ToString(Few * FewInUOM)) + " " + BaseUOMName;
                MyReturn.Tables["اطلاعات اقلام فاکتور"].Rows[i]["JozPrice"] = (Price / FewInUOM);
                MyReturn.Tables["اطلاعات اقلام فاکتور"].Rows[i]["UnitPriceAfterDiscount"] = (Price - (DiscountValue / Few));

                if (_kit.IndexOf("ShahreBazi") >= 0)
                {
                    String FirstTimeString = Convert.ToString(MyReturn.Tables["اطلاعات اقلام فاکتور"].Rows[i]["FirstTime"]);
                    String EndTimeString = Convert.ToString(MyReturn.Tables["اطلاعات اقلام فاکتور"].Rows[i]["EndTime"]);

                    if (FirstTimeString == "" || EndTimeString == "")
                    {
                        MyReturn.Tables["اطلاعات اقلام فاکتور"].Rows[i]["TimeWork"] = "";
                    }
                    else
                    {
                        TimeSpan FirstTime = TimeSpan.Parse(FirstTimeString);
                        TimeSpan EndTime = TimeSpan.Parse(EndTimeString);
                        TimeSpan TimeDifference = EndTime - FirstTime;
                        string TimeWork = CommonDA.FixedMyNumber((60 * Few * Convert.ToDecimal(TimeDifference.TotalHours)).ToString());

                        // The past-midnight case is handled as in the D builder; 22:00 to 01:00 is
                        // 3 hours, so Few 1 yields 180.
                        if (EndTime < FirstTime)
                        {
                            //چرا که از نیمه شب گذشته است
                            DateTime today = DateTime.Now;
                            DateTime tomorrow = today.AddDays(1);
                            DateTime myToday = new DateTime(today.Year, today.Month, today.Day, Convert.ToInt32(FirstTimeString.Substring(0, 2)), Convert.ToInt32(FirstTimeString.Substring(3, 2)), 0);
                            DateTime myTomorrow = new DateTime(tomorrow.Year, tomorrow.Month, tomorrow.Day, Convert.ToInt32(EndTimeString.Substring(0, 2)), Convert.ToInt32(EndTimeString.Substring(3, 2)), 0);
                            TimeWork = CommonDA.FixedMyNumber((60 * Few * Convert.ToDecimal(myTomorrow.Subtract(myToday).TotalHours)).ToString());
                            MyReturn.Tables["اطلاعات اقلام فاکتور"].Rows[i]["TimeWork"] = TimeWork;
                        }
                        MyReturn.Tables["اطلاعات اقلام فاکتور"].Rows[i]["TimeWork"] = TimeWork;


                    }



                }
            }
            #endregion اقلام فاکتور

            #region اضافات و کسورات فاکتور
            DataRow newRow;
            // Models 1, 2 and 3 again feed the Service, Afzoodeh and Discount columns of one row.
            decimal Service = AdjustmentDA.GetSpeedInvoiceAdjustmentAmountByModel(SpeedInvoiceId, 1);
            decimal Afzoodeh = AdjustmentDA.GetSpeedInvoiceAdjustmentAmountByModel(SpeedInvoiceId, 2);
            decimal Discount = AdjustmentDA.GetSpeedInvoiceAdjustmentAmountByModel(SpeedInvoiceId, 3);

            newRow = MyReturn.Tables["اضافات و کسورات فاکتور"].NewRow();
            newRow["SpeedInvoiceId"] = SpeedInvoiceId;
            newRow["Service"] = Service;
            newRow["Afzoodeh"] = Afzoodeh;
            newRow["Discount"] = Discount;
            MyReturn.Tables["اضافات و کسورات فاکتور"].Rows.Add(newRow);
            #endregion اضافات و کسورات فاکتور

            return MyReturn;
        }

        /// <summary>
        /// لوگوی فاکتور فروش سریع
        ///</summary>
        public byte[] getInvoiceArm()
        {
            // Returns null when the table has no row, when the first row's InvoiceArm is NULL, or
            // when any error occurs, because the catch keeps this default.
            byte[] MyReturn =null;
            using (SqlConnection SqlConnection1 = new SqlConnection(_ConSTR))
            {
                using (SqlCommand SqlSelectCommand1 = new SqlCommand())
                {
                    SqlSelectCommand1.Connection = SqlConnection1;
                    SqlSelectCommand1.CommandType = CommandType.Text;
                    // The query has no WHERE or ORDER BY and only the first row read is used, so
                    // with several rows the server decides which image is returned.
                    SqlSelectCommand1.CommandText = "SELECT     InvoiceArm " +
                                                    "  FROM         dbo.InvoiceArm";
                    SqlSelectCommand1.Parameters.Clear();
                    try
                    {
                        SqlConnection1.Open();
                        using (SqlDataReader r = SqlSelectCommand1.ExecuteReader())
                        {
                            // GetOrdinal resolves the column index once. It throws if InvoiceArm
                            // is not in the result, and the catch turns that into a null return.
                            int b = r.GetOrdinal("InvoiceArm");
                            if (r.Read())
                            {
                                if (!r.IsDBNull(b))
                                {
                                    // The value is cast directly to byte[], so the column must
                                    // hold binary data for the cast to succeed.
                                    MyReturn = (byte[])r[b];

                                }
                            }

                        }
                        
                    }
                    catch (Exception ex)
                    {
                        
                    }
                }
            }
            return MyReturn;
        }

        /// <summary>
        /// گزارش ویرایش اقلام آشپزخانه سفارش
        ///</summary>
        public KitchenEdited_DataSet FindKitchenEdited(int SpeedInvoiceId)
        {
            // An error leaves the edited-items table without rows instead of reaching the caller.
            KitchenEdited_DataSet MyReturn = new KitchenEdited_DataSet();

            using (SqlConnection SqlConnection1 = new SqlConnection(_ConSTR))
            {
                using (SqlCommand SqlSelectCommand1 = new SqlCommand())
                {
                    SqlSelectCommand1.Connection = SqlConnection1;
                    SqlSelectCommand1.CommandType = CommandType.Text;

                    // Reads the RestEditedTMP rows for the invoice, ordered by PlaceId and then
                    // KitchenId, so rows sharing a place and kitchen sit next to each other in the
                    // report.
                    SqlSelectCommand1.CommandText =
                        "SELECT     TOP (100) PERCENT SpeedInvoiceId, TitleId, TitleName, " +
                        " ProductId, ProductName, Few, Description, LocationName, FewGuest, StartDate, " +
                        " StartTime, CustomerName, UserName, ItemDescription, DeskNumber, PlaceId, Outer_Order, KitchenId " +
                        " FROM         dbo.RestEditedTMP " +
                        " WHERE     (SpeedInvoiceId = @SpeedInvoiceId) " +
                        " ORDER BY PlaceId, KitchenId ";

                    SqlSelectCommand1.Parameters.Clear();
                    SqlSelectCommand1.Parameters.AddWithValue("@SpeedInvoiceId", SpeedInvoiceId);
                    try
                    {
                        SqlConnection1.Open();
                        using (SqlDataAdapter sda = new SqlDataAdapter(SqlSelectCommand1))
                        {
                            sda.SelectCommand = SqlSelectCommand1;
                            sda.SelectCommand.CommandTimeout = 0;
                            sda.Fill(MyReturn, "اطلاعات اقلام ویرایش شده");
                        }

                    }
                    catch (Exception ex)
                    {
                       
                    }
                }
            }

            return MyReturn;
        }

        /// <summary>
        /// حذف فاکتور فروش سریع
        ///</summary>
        public string Delete(int SpeedInvoiceId)
        {
            // Empty on success; otherwise the message of the exception that stopped the delete.
            string MyReturn = "";
            SpeedInvoiceItemDA MySpeedInvoiceItemDA = new SpeedInvoiceItemDA();
            SpeedInvoiceAdjustmentDA MySpeedInvoiceAdjustmentDA = new SpeedInvoiceAdjustmentDA();
            SpeedInvoiceVasetehDA MySpeedInvoiceVasetehDA = new SpeedInvoiceVasetehDA();
            LocationNumbersDA MyLocationNumbersDA = new LocationNumbersDA();

            using (SqlConnection sc = new SqlConnection(_ConSTR))
            {
                try
                {
                    sc.Open();
                    // One transaction covers all five deletes, so either the header and all of its
                    // child rows are removed or none are.
                    using (SqlTransaction trans = sc.BeginTransaction())
                    {
                        try
                        {
                            using (SqlCommand sm = new SqlCommand())
                            {
                                sm.Connection = sc;
                                // The helpers receive this one command, which carries the open
                                // connection and the transaction, so their statements run inside
                                // the same transaction.
                                sm.Transaction = trans;
                                sm.CommandType = CommandType.Text;

                                // Child rows (items, adjustments, Vaseteh links, location numbers)
                                // are removed before the SpeedInvoice header itself.
                                MySpeedInvoiceItemDA.Delete(SpeedInvoiceId, sm);
                                MySpeedInvoiceAdjustmentDA.Delete(SpeedInvoiceId, sm);
                                MySpeedInvoiceVasetehDA.Delete(SpeedInvoiceId, sm);

                                MyLocationNumbersDA.DeleteSpeedInvoice(SpeedInvoiceId, sm);

                                // The helpers share this command and may have changed it, so
                                // CommandType and Parameters are reset; otherwise their leftover
                                // parameters would be sent with the header delete.
                                sm.CommandType = CommandType.Text;
                                sm.CommandText = "Delete From SpeedInvoice where SpeedInvoiceId=@SpeedInvoiceId";
                                sm.Parameters.Clear();
                                sm.Parameters.AddWithValue("@SpeedInvoiceId", SpeedInvoiceId);
                                sm.ExecuteNonQuery();
                                // Commit runs only after every statement has succeeded; an
                                // exception before this point goes to the rollback instead.
                                trans.Commit();
                            }

                        }
                        catch (Exception ex)
                        {
                            MyReturn = ex.Message;
                            // Rollback undoes any child rows already deleted, and the message
                            // captured above is what the caller receives.
                            trans.Rollback();
                        }
                    }
                }
                catch (Exception ex)
                {                    
                    // Catches failures outside the inner block, such as Open or BeginTransaction
                    // throwing; in those cases no statement has run.
                    MyReturn = ex.Message;
                }
            }

            return MyReturn;

        }
    }
}
