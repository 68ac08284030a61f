/*
 * Inserts one product record sent from an Android app into ProductFromAndroidApp and returns the
 * identity value that SQL Server assigned to the new row.
 */
using Dapper;
using IxleMex.MODEL.DATA;
using System;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;

namespace IxleMex.MODEL.DA
{
    public class ProductFromAndroidAppDA
    {
        string _ConSTR;
        public ProductFromAndroidAppDA()
        {
            // Reads the connection string named MyConstring from the application configuration. If
            // that entry is missing, the indexer returns null and the constructor throws.
            _ConSTR = ConfigurationManager.ConnectionStrings["MyConstring"].ConnectionString;
        }

        public long InsertForAndroidByDapper(ProductFromAndroidAppDATA myData)
        {
            long myId = 0;
            try
            {
                using (IDbConnection cnn = new SqlConnection(_ConSTR))
                {
                    // The INSERT and the SELECT of SCOPE_IDENTITY() run as one batch, so the
                    // single returned row carries the key generated by this insert.
                    string q = "Insert Into ProductFromAndroidApp  (AnbarId,ProductId,ProductCode,InsertDate,InsertTime,UserId)" +
                   "    values  (@AnbarId, @ProductId,@ProductCode,@InsertDate,@InsertTime,@UserId)  select SCOPE_iDENTITY() AS RowId ";
                    myId = cnn.QuerySingle<long>(q, new
                    {
                        myData.AnbarId,
                        myData.ProductId,
                        myData.ProductCode,
                        myData.InsertDate,
                        myData.InsertTime,
                        myData.UserId
                    }, null, null, CommandType.Text);
                }
            }
            catch (Exception ex)
            { }
            // Every exception is caught without a rethrow, so 0 comes back whenever the
            // connection, the insert or the read fails.
            return myId;
        }
    }
}
