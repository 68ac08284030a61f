/*
 * Reads and writes customer records in SQL Server, and each method opens its own connection from
 * the connection string read once in the constructor. The two listing methods return active
 * customers with Kharid set who are not blacklisted, joined to their stored CustomerMandeh
 * balance, and they add a SQL fragment from the caller to the filter. Helper methods work values
 * out on demand: the next numeric customer code, a free ledger account code found through
 * SarfaslDA, and a live balance summed from SanadDetail lines. Insert writes the customer row and,
 * when a debit account is given, a matching Sarfasl row in one transaction, and reports failure as
 * -1 rather than throwing.
 */
using System;
using System.Configuration;
using Dapper;
using IxleMex.MODEL.DATA;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;
using System.Linq;
using System.Web;


namespace IxleMex.MODEL.DA
{
    /// <summary>
    /// Holds no state except the connection string, and no connection is kept open between calls.
    /// </summary>
    public class CustomerDA
    {
        /// <summary>
        /// Set once in the constructor and not changed afterwards; each method that queries
        /// directly builds a new SqlConnection from it.
        /// </summary>
        private string  _ConSTR;
        public CustomerDA()
        {
            // If the MyConstring entry is missing from configuration, ConnectionStrings returns
            // null and this line throws, so construction fails before any query runs.
            _ConSTR= ConfigurationManager.ConnectionStrings["MyConstring"].ConnectionString; 
        }
        /// <summary>
        /// Returns every customer with IsActive = 1, Kharid = 1 and InBlackList = 0, narrowed
        /// further by Criteria. Criteria is appended as is after the fixed WHERE clause, so it must
        /// start with a connector such as " AND ..." or with " ORDER BY ...". An empty string
        /// returns the unfiltered list. Database errors are rethrown to the caller.
        /// </summary>
        public List<CustomerDATA>  FindAllCustomer(string Criteria)
        {
            var result = new List<CustomerDATA>();
            try
            {
                using (IDbConnection dapperConnection = new SqlConnection(_ConSTR))
                {
                    // The LEFT OUTER JOIN keeps customers that have no CustomerMandeh row, and
                    // ISNULL turns their missing Mandeh into 0. The other ISNULL calls give
                    // CodePosti, Job, MasirId, Latitude and Longitude non-null defaults in the
                    // same way.
                    string cmdText = " SELECT     TOP (100) PERCENT dbo.Customer.CustomerId, CustomerCode , FirstName , LastName, " +
                    "FullName, Col_Code_Bed ,Moien_Code_Bed ,  Tafzili_Code_Bed, Col_Code_Bes ,Moien_Code_Bes, Tafzili_Code_Bes, Address , " +
                    " OfficeTel, OfficeMobile , Description, AliasName , EconomicCode , ContactDate , NationCode, FaxNo, Email, WebSite , " +
                    " ConnectCustName , ConnectCustTel ,ConnectCustMobile,  MohlatTasviyeh ,Etebar, FactOutOfEtebar ,FirstBedBes, IsActive, " +
                    " Kharid ,Foroosh,Personel , Vaseteh ,Porsant, InBlackList, SellTypeId ,  " +
                    " ISNULL(CodePosti,'') AS CodePosti, ISNULL(Job,'') AS Job ,ISNULL(MasirId,0) AS MasirId, " +
                    "  ISNULL(dbo.CustomerMandeh.Mandeh, 0) AS Mandeh, ISNULL(Latitude,0) AS Latitude,ISNULL(Longitude,0) AS Longitude,TakhfifPersent " +
                    "  FROM         dbo.Customer  LEFT OUTER JOIN    dbo.CustomerMandeh ON dbo.Customer.CustomerId = dbo.CustomerMandeh.CustomerId " +
                    "   where (dbo.Customer.IsActive = 1) AND (dbo.Customer.Kharid = 1) AND (dbo.Customer.InBlackList = 0) "  + Criteria; 

                  // Dapper maps columns to CustomerDATA properties by name. Buffered is true, so
                  // all rows are read before the connection is disposed. A query with no matches
                  // yields an empty list, not null.
                  result = dapperConnection.Query<CustomerDATA>(cmdText, null, null, true, null, CommandType.Text).ToList();
                }
            }
            catch (Exception ex)
            { throw; }

            return result;
        }
        /// <summary>
        /// Uses the same filter and the same Criteria rules as FindAllCustomer, but it also joins
        /// Region to add the region's HazinehPeik. That value is 0 when RegionId matches no Region
        /// row, and such customers still appear. TakhfifPersent is not selected here, so it keeps
        /// its CustomerDATA default in these results.
        /// </summary>
        public List<CustomerDATA> FindAllCustomerForRestoran(string Criteria)
        {
            var result = new List<CustomerDATA>();
            try
            {
                using (IDbConnection dapperConnection = new SqlConnection(_ConSTR))
                {
                    // Columns are qualified with their table because three tables are joined. A
                    // Criteria fragment that names a column present in more than one of them needs
                    // the same qualification, or the query fails as ambiguous.
                    string cmdText = @" SELECT     TOP (100) PERCENT dbo.Customer.CustomerId, dbo.Customer.CustomerCode, dbo.Customer.FirstName, dbo.Customer.LastName, 
                     dbo.Customer.FullName, dbo.Customer.Col_Code_Bed, dbo.Customer.Moien_Code_Bed, dbo.Customer.Tafzili_Code_Bed, 
                    dbo.Customer.Col_Code_Bes, dbo.Customer.Moien_Code_Bes, dbo.Customer.Tafzili_Code_Bes, dbo.Customer.Address, dbo.Customer.OfficeTel,   
                    dbo.Customer.OfficeMobile, dbo.Customer.Description, dbo.Customer.AliasName, dbo.Customer.EconomicCode, dbo.Customer.ContactDate,   
                    dbo.Customer.NationCode, dbo.Customer.FaxNo, dbo.Customer.Email, dbo.Customer.WebSite, dbo.Customer.ConnectCustName,   
                    dbo.Customer.ConnectCustTel, dbo.Customer.ConnectCustMobile, dbo.Customer.MohlatTasviyeh, dbo.Customer.Etebar,    
                    dbo.Customer.FactOutOfEtebar, dbo.Customer.FirstBedBes, dbo.Customer.IsActive, dbo.Customer.Kharid, dbo.Customer.Foroosh,    
                    dbo.Customer.Personel, dbo.Customer.Vaseteh, dbo.Customer.Porsant, dbo.Customer.InBlackList, dbo.Customer.SellTypeId,    
                    ISNULL(dbo.Customer.CodePosti, '') AS CodePosti, ISNULL(dbo.Customer.Job, '') AS Job, ISNULL(dbo.Customer.MasirId, 0) AS MasirId,   
                     ISNULL(dbo.CustomerMandeh.Mandeh, 0) AS Mandeh, ISNULL(dbo.Customer.Latitude, 0) AS Latitude, ISNULL(dbo.Customer.Longitude, 0)    
                    AS Longitude, ISNULL(dbo.Region.HazinehPeik, 0) AS HazinehPeik   FROM         dbo.Customer LEFT OUTER JOIN    dbo.CustomerMandeh 
                    ON dbo.Customer.CustomerId = dbo.CustomerMandeh.CustomerId LEFT OUTER JOIN   dbo.Region ON dbo.Customer.RegionId = dbo.Region.RegionId   
                    WHERE     (dbo.Customer.IsActive = 1) AND (dbo.Customer.Kharid = 1) AND (dbo.Customer.InBlackList = 0) " + Criteria;

                    result = dapperConnection.Query<CustomerDATA>(cmdText, null, null, true, null, CommandType.Text).ToList();
                }
            }
            catch (Exception ex)
            { throw; }

            return result;
        }
        /// <summary>
        /// Proposes the next customer code by casting every CustomerCode to int, taking the maximum
        /// and adding one. For example, codes 7, 12 and 3 give 13, and an empty table gives 0 + 1 =
        /// 1 through ISNULL. A CustomerCode that cannot be cast to int makes the query fail, and
        /// the error is rethrown.
        /// </summary>
        public string RetMaxCustomerCode()
        {
            string result = "";
            try
            {
                using (IDbConnection dapperConnection = new SqlConnection(_ConSTR))
                {
                    string cmdText = @"SELECT     ISNULL(MAX(CAST(CustomerCode AS int)), 0) + 1 AS CustomerCode  FROM         dbo.Customer ";
                    // QuerySingle expects exactly one row, and the aggregate always returns one,
                    // even on an empty table.
                    result = dapperConnection.QuerySingle<string>(cmdText, null, null, null, CommandType.Text);
                }
            }
            catch (Exception ex)
            { throw; }
            return result;
        }

        /// <summary>
        /// Finds a ledger account code under Col_Code 103 for a customer's debit side. It walks the
        /// Moien-level Sarfasl rows of that Col_Code in dataset order and takes the first whose
        /// highest Tafzili code is below 9999. It then joins Col_Code, that Moien_Code and the
        /// string from SarfaslDA.RetMaxTafziliCode.
        /// </summary>
        public string GetCustomerBedCode()
        {
            // -1 is the not-found marker, returned when the dataset is empty or when the loop ends
            // without a break.
            string result = "-1";
            string Col_Code = "103";
            String Moien_init = "";
            String Tafzili_init="";
            
            SarfaslDA sarfaslDA= new SarfaslDA();
            // The filter selects Moien-level rows, meaning Moien_Code is set while Tafzili_Code
            // and Description are empty. The returned dataset is expected to hold a table named
            // Sarfasl.
            System.Data.DataSet ds = sarfaslDA.FindSarfaslDataSet(" Where Col_Code='" + Col_Code + "' AND Moien_Code<>'' AND Tafzili_Code='' AND Description=''");

            for (int i = 0; i < ds.Tables["Sarfasl"].Rows.Count; i++)
            {
                // Each candidate row is reloaded by SarfaslId to get its SarfaslDATA, which costs
                // one extra query per row examined.
                SarfaslDATA Sarfasl = sarfaslDA.GetById(Convert.ToInt32(ds.Tables["Sarfasl"].Rows[i]["SarfaslId"]));
                Int32 MaxCode = sarfaslDA.RetMaxTafziliCodeInMoienCode(Col_Code,Sarfasl.Moien_Code);
                // A Moien_Code whose maximum Tafzili code has reached 9999 is skipped, and the
                // next row is tried.
                if (MaxCode < 9999) //1000 تا 9999-----9000 حالت
                {
                    Moien_init = Sarfasl.Moien_Code;
                    Tafzili_init = sarfaslDA.RetMaxTafziliCode(Col_Code, Sarfasl.Moien_Code);
                    // The parts are joined as plain strings. With Moien_Code 01 and a Tafzili part
                    // of 1005, the result is 103011005. The break keeps the first usable
                    // Moien_Code.
                    result= Col_Code + Moien_init + Tafzili_init;                  
                    break;
                }
            }
            return result;
        }
        /// <summary>
        /// Loads one customer's id, code, FullName, address, the PrintCode and PrintAddress flags
        /// and two phone numbers; other properties keep their defaults. It returns null when no row
        /// has that CustomerId, because FirstOrDefault replaces the initial empty object. Errors
        /// are rethrown.
        /// </summary>
        public CustomerDATA GetByIdByDapper(int CustomerId)
        {
            CustomerDATA   Customer= new CustomerDATA();
            try
            {
                using (IDbConnection dapperConnection = new SqlConnection(_ConSTR))
                {
                    string cmdText =
                       "select CustomerId, CustomerCode,FullName,  Address,PrintCode,PrintAddress,OfficeTel,OfficeMobile " +
                       " from Customer " +
                       " where CustomerId=@CustomerId";

                  Customer = dapperConnection.Query<CustomerDATA>(cmdText, new { CustomerId = CustomerId }, null, true, null, CommandType.Text).FirstOrDefault();
                }
            }  catch (Exception ex)
            { throw; }
            return Customer;

        }
        /// <summary>
        /// Computes a customer's balance directly from accounting lines instead of reading
        /// CustomerMandeh. It sums Bed minus Bes over the SanadDetail rows whose Col, Moien and
        /// Tafzili codes match either of the customer's two accounts, counting only lines whose
        /// Sanad has StatusId 1. Any failure returns 0 instead of throwing.
        /// </summary>
        public decimal RetMandehHesab(int Customer_Id)
        {
            decimal result = 0;
            using (SqlConnection cn = new SqlConnection(_ConSTR))
            {
                using (SqlCommand cmd = new SqlCommand())
                {
                    cmd.Connection = cn;
                    cmd.CommandType = System.Data.CommandType.Text;
                    // The subquery lists the customer's debit account and credit account as
                    // separate rows and skips a side whose Col or Moien code is empty. UNION
                    // removes duplicates, so when both sides use the same account it appears once
                    // and its lines are not summed twice.
                    cmd.CommandText = @"SELECT     TOP (100) PERCENT cust.CustomerId, SUM(ISNULL(sd.Bed, 0) - ISNULL(sd.Bes, 0)) AS Mandeh" +
                    "  FROM         dbo.SanadDetail AS sd INNER JOIN" +
                    "  (SELECT     CustomerId, Col_Code_Bed AS Col_Code, Moien_Code_Bed AS Moien_Code, Tafzili_Code_Bed AS Tafzili_Code" +
                    "     FROM         dbo.Customer" +
                    "     WHERE     (Col_Code_Bed <> '') AND (Moien_Code_Bed <> '')" +
                    "     UNION" +
                    "     SELECT     CustomerId, Col_Code_Bes AS Col_Code, Moien_Code_Bes AS Moien_Code, Tafzili_Code_Bes AS Tafzili_Code" +
                    "     FROM         dbo.Customer AS Customer_1" +
                    "     WHERE     (Col_Code_Bes <> '') AND (Moien_Code_Bes <> '')) AS cust ON cust.Col_Code = sd.Col_Code AND" +
                    "   cust.Moien_Code = sd.Moien_Code AND cust.Tafzili_Code = sd.Tafzili_Code INNER JOIN" +
                    "  dbo.Sanad ON sd.SanadId = dbo.Sanad.SanadId ";
                    // Grouping by CustomerId while filtering on a single id gives at most one
                    // result row.
                    cmd.CommandText += " WHERE     (dbo.Sanad.StatusId = 1) AND (cust.CustomerId=@CustomerId)  ";
                    cmd.CommandText += " GROUP BY cust.CustomerId  ORDER BY cust.CustomerId";
                    cmd.Parameters.Clear();
                    cmd.Parameters.AddWithValue("@CustomerId", Customer_Id);

                    try
                    {
                        cn.Open();
                        using (SqlDataReader dr = cmd.ExecuteReader())
                        {
                            // If no lines match, the query returns no rows, so Read returns false
                            // and IsDBNull throws. The catch below turns that into a balance of 0.
                            dr.Read();
                            int ordIdx = dr.GetOrdinal("Mandeh");//Ord Index 
                            if (!dr.IsDBNull(ordIdx))
                            {
                                // For example, lines of 500 Bed and 200 Bes on the customer's
                                // accounts give 300. A negative value means credits exceed debits.
                                result = Convert.ToDecimal(dr[ordIdx]);
                            }
                        } //end Using
                    }
                    catch (Exception ex)
                    {
                        result = 0;
                    }
                }
            }
            return result;

        }
        /// <summary>
        /// Creates a customer and, when a debit account is set, its Sarfasl ledger row, both in one
        /// transaction so that one is never stored without the other. Values from CustData feed
        /// only the code, name fields, the six account code parts, Address, the office phones,
        /// Description, ContactDate, NationCode and MasirId; every other column gets a fixed
        /// starting value. Returns the new CustomerId, or -1 if opening the connection or either
        /// insert fails.
        /// </summary>
        public int Insert(CustomerDATA CustData)
        {
            // Stays -1 unless the transaction commits.
            int Id = -1;
            using (SqlConnection theConnection = new SqlConnection(_ConSTR))
            {
                using (SqlCommand theCommand = new SqlCommand())
                {
                    theCommand.Connection = theConnection;
                    theCommand.CommandType = CommandType.Text;
                    // The trailing select scope_identity() returns the identity generated by this
                    // insert in the same batch, and ExecuteScalar reads it below.
                    theCommand.CommandText =
                             "Insert Into dbo.Customer (CustomerCode,FirstName,LastName,FullName,Col_Code_Bed,Moien_Code_Bed,Tafzili_Code_Bed,Col_Code_Bes,Moien_Code_Bes,Tafzili_Code_Bes, " +
                             "Address,OfficeTel,OfficeMobile,Description,AliasName,EconomicCode,ContactDate,NationCode,FaxNo,Email,WebSite,ConnectCustName, " +
                             "ConnectCustTel,ConnectCustMobile,TakhfifPersent,MohlatTasviyeh,Etebar,FactOutOfEtebar,SumTakhfif,FirstBedBes,IsActive,Kharid, " +
                             "Foroosh,Personel,Vaseteh,Porsant,VasetehCode,VasetehPorsant,InBlackList,SellTypeId,NoNesieh,SendSms,ActiveRamz,CustomerRamz, " +
                             "UseSMSTankYou,PrintCode,PrintAddress,SmsToMobileJanebi,RemoteOrderRamz,IsMalek,IsSaken,MalekId,CodePosti,PriceByLastKharid, " +
                             "Job,MasirId,RegionId,Reserve1,Reserve2,Reserve3,Reserve4,Melliyat,CityCode,ShakhsType,KharidarType,ForoshandehType,Col_Code_BesInMarkaz, " +
                             "Moien_Code_BesInMarkaz,Tafzili_Code_BesInMarkaz,CustomerGroupId,CustomerWorkTypeId,CustomerWorkId,PakhshCenterId,PakhshZoneId, " +
                             "Mobile2,Mobile3,VasetehGroupId,CreateByUserId)  " +
                             "Values (@CustomerCode,@FirstName,@LastName,@FullName,@Col_Code_Bed,@Moien_Code_Bed,@Tafzili_Code_Bed,@Col_Code_Bes,@Moien_Code_Bes,@Tafzili_Code_Bes, " +
                             "@Address,@OfficeTel,@OfficeMobile,@Description,@AliasName,@EconomicCode,@ContactDate,@NationCode,@FaxNo,@Email,@WebSite,@ConnectCustName, " +
                             "@ConnectCustTel,@ConnectCustMobile,@TakhfifPersent,@MohlatTasviyeh,@Etebar,@FactOutOfEtebar,@SumTakhfif,@FirstBedBes,@IsActive,@Kharid, " +
                             "@Foroosh,@Personel,@Vaseteh,@Porsant,@VasetehCode,@VasetehPorsant,@InBlackList,@SellTypeId,@NoNesieh,@SendSms,@ActiveRamz,@CustomerRamz, " +
                             "@UseSMSTankYou,@PrintCode,@PrintAddress,@SmsToMobileJanebi,@RemoteOrderRamz,@IsMalek,@IsSaken,@MalekId,@CodePosti,@PriceByLastKharid, " +
                             "@Job,@MasirId,@RegionId,@Reserve1,@Reserve2,@Reserve3,@Reserve4,@Melliyat,@CityCode,@ShakhsType,@KharidarType,@ForoshandehType,@Col_Code_BesInMarkaz, " +
                             "@Moien_Code_BesInMarkaz,@Tafzili_Code_BesInMarkaz,@CustomerGroupId,@CustomerWorkTypeId,@CustomerWorkId,@PakhshCenterId,@PakhshZoneId, " +
                             "@Mobile2,@Mobile3,@VasetehGroupId,@CreateByUserId)  select scope_identity() as CustomerId";

                    // Each @ placeholder in the insert needs a matching parameter below. A missing
                    // one makes ExecuteScalar fail, and the method then returns -1.
                    theCommand.Parameters.Clear();
                    theCommand.Parameters.AddWithValue("@CustomerCode", CustData.CustomerCode);
                    theCommand.Parameters.AddWithValue("@FirstName", CustData.FirstName);
                    theCommand.Parameters.AddWithValue("@LastName", CustData.LastName);
                    theCommand.Parameters.AddWithValue("@FullName", CustData.FullName);
                    theCommand.Parameters.AddWithValue("@Col_Code_Bed", CustData.Col_Code_Bed);
                    theCommand.Parameters.AddWithValue("@Moien_Code_Bed", CustData.Moien_Code_Bed);
                    theCommand.Parameters.AddWithValue("@Tafzili_Code_Bed", CustData.Tafzili_Code_Bed);
                    theCommand.Parameters.AddWithValue("@Col_Code_Bes", CustData.Col_Code_Bes);
                    theCommand.Parameters.AddWithValue("@Moien_Code_Bes",CustData.Moien_Code_Bes);
                    theCommand.Parameters.AddWithValue("@Tafzili_Code_Bes", CustData.Tafzili_Code_Bes);
                    theCommand.Parameters.AddWithValue("@Address", CustData.Address);
                    theCommand.Parameters.AddWithValue("@OfficeTel", CustData.OfficeTel);
                    theCommand.Parameters.AddWithValue("@OfficeMobile", CustData.OfficeMobile);
                    theCommand.Parameters.AddWithValue("@Description", CustData.Description);

                    // From here most values are fixed defaults rather than CustData fields. A new
                    // customer starts active, enabled for Kharid and Foroosh, not blacklisted,
                    // with SellTypeId 1 and zero amounts.
                    theCommand.Parameters.AddWithValue("@AliasName", "");
                    theCommand.Parameters.AddWithValue("@EconomicCode","");
                    theCommand.Parameters.AddWithValue("@ContactDate", CustData.ContactDate);
                    theCommand.Parameters.AddWithValue("@NationCode", CustData.NationCode);
                    theCommand.Parameters.AddWithValue("@FaxNo", "");
                    theCommand.Parameters.AddWithValue("@Email", "");
                    theCommand.Parameters.AddWithValue("@WebSite", "");
                    theCommand.Parameters.AddWithValue("@ConnectCustName", "");
                    theCommand.Parameters.AddWithValue("@ConnectCustTel", "");
                    theCommand.Parameters.AddWithValue("@ConnectCustMobile", "");
                    theCommand.Parameters.AddWithValue("@TakhfifPersent", 0);
                    theCommand.Parameters.AddWithValue("@MohlatTasviyeh", 0);
                    theCommand.Parameters.AddWithValue("@Etebar", 0);
                    theCommand.Parameters.AddWithValue("@FactOutOfEtebar", false);
                    theCommand.Parameters.AddWithValue("@SumTakhfif", 0);
                    theCommand.Parameters.AddWithValue("@FirstBedBes", 0);
                    theCommand.Parameters.AddWithValue("@IsActive", true);
                    theCommand.Parameters.AddWithValue("@Kharid", true);
                    theCommand.Parameters.AddWithValue("@Foroosh", true);
                    theCommand.Parameters.AddWithValue("@Personel", false);
                    theCommand.Parameters.AddWithValue("@Vaseteh", false);
                    theCommand.Parameters.AddWithValue("@Porsant", 0);
                    theCommand.Parameters.AddWithValue("@VasetehCode", 0);
                    theCommand.Parameters.AddWithValue("@VasetehPorsant", 0);
                    theCommand.Parameters.AddWithValue("@InBlackList", false);
                    theCommand.Parameters.AddWithValue("@SellTypeId", 1);
                    theCommand.Parameters.AddWithValue("@NoNesieh", false);
                    theCommand.Parameters.AddWithValue("@SendSms", false);
                    theCommand.Parameters.AddWithValue("@ActiveRamz", false);
                    theCommand.Parameters.AddWithValue("@CustomerRamz", 0);
                    theCommand.Parameters.AddWithValue("@UseSMSTankYou", false);
                    theCommand.Parameters.AddWithValue("@PrintCode", true);
                    theCommand.Parameters.AddWithValue("@PrintAddress", true);
                    theCommand.Parameters.AddWithValue("@SmsToMobileJanebi", false);
                    theCommand.Parameters.AddWithValue("@RemoteOrderRamz", "i0Qi0JQ2FfHK4Q9LiTH0LA==");
                    theCommand.Parameters.AddWithValue("@IsMalek", false);
                    theCommand.Parameters.AddWithValue("@IsSaken", false);
                    theCommand.Parameters.AddWithValue("@MalekId", 0);
                    theCommand.Parameters.AddWithValue("@CodePosti", "");
                    theCommand.Parameters.AddWithValue("@PriceByLastKharid", false);

                    theCommand.Parameters.AddWithValue("@Job", "");
                    // MasirId is the only value in this block taken from CustData; RegionId is
                    // fixed at 0.
                    theCommand.Parameters.AddWithValue("@MasirId", CustData.MasirId);
                    theCommand.Parameters.AddWithValue("@RegionId", 0);
                    theCommand.Parameters.AddWithValue("@Reserve1", "");
                    theCommand.Parameters.AddWithValue("@Reserve2", "");
                    theCommand.Parameters.AddWithValue("@Reserve3", "");
                    theCommand.Parameters.AddWithValue("@Reserve4", "");

               
                    theCommand.Parameters.AddWithValue("@Melliyat",false);
                    theCommand.Parameters.AddWithValue("@CityCode",1218400);
                    theCommand.Parameters.AddWithValue("@ShakhsType",0);
                    theCommand.Parameters.AddWithValue("@KharidarType", 0);
                    theCommand.Parameters.AddWithValue("@ForoshandehType",0);
                    theCommand.Parameters.AddWithValue("@Col_Code_BesInMarkaz","");

               
                    theCommand.Parameters.AddWithValue("@Moien_Code_BesInMarkaz", "");
                    theCommand.Parameters.AddWithValue("@Tafzili_Code_BesInMarkaz", "");
                    theCommand.Parameters.AddWithValue("@CustomerGroupId", 0);
                    theCommand.Parameters.AddWithValue("@CustomerWorkTypeId", 0);
                    theCommand.Parameters.AddWithValue("@CustomerWorkId", 0);
                    theCommand.Parameters.AddWithValue("@PakhshCenterId", 0);
                    theCommand.Parameters.AddWithValue("@PakhshZoneId", 0);

                    theCommand.Parameters.AddWithValue("@Mobile2", "");
                    theCommand.Parameters.AddWithValue("@Mobile3", "");
                    theCommand.Parameters.AddWithValue("@VasetehGroupId", 0);
                    theCommand.Parameters.AddWithValue("@CreateByUserId", 1);//ای دی کاربر همگام
                    try
                    {
                        // The connection is opened inside the outer try, so a failure here leaves
                        // Id at -1 and the method returns normally.
                        theConnection.Open();
                        using (SqlTransaction oTran = theConnection.BeginTransaction())
                        {
                            // Both commands must carry the transaction, because SqlClient refuses
                            // to run a command on a connection with a pending local transaction
                            // unless its Transaction is set.
                            theCommand.Transaction = oTran;
                            try
                            {

                                // scope_identity comes back as a decimal, which is why
                                // Convert.ToInt32 is used.
                                Id = Convert.ToInt32(theCommand.ExecuteScalar());
                                // An empty Col_Code_Bed means there is no debit account, so only
                                // the customer row is committed.
                                if (CustData.Col_Code_Bed != "")
                                {
                                    using (SqlCommand theCommand1 = new SqlCommand())
                                    {
                                        theCommand1.Transaction = oTran;
                                        theCommand1.Connection = theConnection;
                                        theCommand1.CommandType = CommandType.Text;
                                        // The ledger row uses the customer's debit account.
                                        // SarfaslCode joins Col, Moien and Tafzili, so 103, 01 and
                                        // 1005 give 103011005. SarfaslName is FirstName and
                                        // LastName joined by a space.
                                        theCommand1.CommandText = " Insert Into Sarfasl (Col_Code,Moien_Code,Tafzili_Code,SarfaslCode,SarfaslName," +
                                           "Eccense_GroupId,GroupsId,CanDelete,Mandeh,Description,ExpenseCenterId) Values "
                                       + " (@Col_Code,@Moien_Code,@Tafzili_Code,@SarfaslCode,@SarfaslName,@Eccense_GroupId,@GroupsId,@CanDelete,@Mandeh,@Description,@ExpenseCenterId)";
                                        theCommand1.Parameters.Clear();
                                        theCommand1.Parameters.AddWithValue("@Col_Code", CustData.Col_Code_Bed);
                                        theCommand1.Parameters.AddWithValue("@Moien_Code", CustData.Moien_Code_Bed);
                                        theCommand1.Parameters.AddWithValue("@Tafzili_Code", CustData.Tafzili_Code_Bed);
                                        theCommand1.Parameters.AddWithValue("@sarfaslCode", CustData.Col_Code_Bed + CustData.Moien_Code_Bed + CustData.Tafzili_Code_Bed);
                                        theCommand1.Parameters.AddWithValue("@sarfaslName", CustData.FirstName+" "+CustData.LastName);
                                        theCommand1.Parameters.AddWithValue("@Eccense_GroupId", 1);// ------طرف حساب
                                        theCommand1.Parameters.AddWithValue("@GroupsId", 1);
                                        theCommand1.Parameters.AddWithValue("@CanDelete", 1); // true
                                        theCommand1.Parameters.AddWithValue("@Mandeh",CustData.FirstBedBes);
                                        // Description holds the new CustomerId, which only exists
                                        // after the first insert, so this insert must run second.
                                        // Because Description is filled in, GetCustomerBedCode's
                                        // filter on an empty Description never picks up these
                                        // rows.
                                        theCommand1.Parameters.AddWithValue("@Description", Id);
                                        theCommand1.Parameters.AddWithValue("@ExpenseCenterId", 0);
                                        theCommand1.ExecuteNonQuery();

                                    }
                                }



                                // Reached only if both inserts succeed.
                                oTran.Commit();
                            }
                            catch (Exception ex)
                            {
                                // Any failure inside the transaction rolls back both inserts and
                                // reports -1.
                                Id = -1;
                                oTran.Rollback();
                            }

                        }

                    }
                    catch (Exception ex)
                    {
                    }

                }
            }


            return Id;
        }//End Function

    }


    }
