/*
 * Reads, deletes and inserts the SpeedInvoiceVaseteh rows tied to one speed invoice. The read maps
 * columns by hand through a SqlDataReader. The delete runs on a command the caller supplies and
 * has already opened. The insert uses Dapper on a connection of its own, so it takes no part in
 * any transaction the caller's command belongs to.
 */
using IxleMex.MODEL.DATA;
using System;
using System.Collections.Generic;
using System.Web;
using System.Data.SqlClient;
using System.Data;
using System.Configuration;
using Dapper;

namespace IxleMex.MODEL.DA
{
    public class SpeedInvoiceVasetehDA
    {
        private string _ConSTR;
        public SpeedInvoiceVasetehDA()
        {
            _ConSTR = ConfigurationManager.ConnectionStrings["MyConstring"].ConnectionString;
        }

        /// <summary>
        /// Returns one object per matching row, or an empty list when there are none; database
        /// errors propagate to the caller.
        /// </summary>
        public List<SpeedInvoiceVasetehDATA> GetSpeedInvoiceVasetehBySpeedInvoiceId(int SpeedInvoiceId)
        {
            List<SpeedInvoiceVasetehDATA> TheList = new List<SpeedInvoiceVasetehDATA>();
            using (SqlConnection cn = new SqlConnection(_ConSTR))
            {
                using (SqlCommand cm = new SqlCommand())
                {
                    cm.Connection = cn;
                    cm.CommandType = CommandType.Text;
                    // SpeedInvoiceId is not selected; it is filled from the argument below, since
                    // every returned row matches it.
                    cm.CommandText = "SELECT     SpeedInvoiceVasetehId, SanadId, VasetehId, Darsad_Porsant, Price, Value_Porsant " +
                                     "  FROM         dbo.SpeedInvoiceVaseteh  Where SpeedInvoiceId=@SpeedInvoiceId";
                    cm.Parameters.Clear();
                    cm.Parameters.AddWithValue("@SpeedInvoiceId", SpeedInvoiceId);
                    try
                    {
                        // The connection opens only here, inside the try, and the using blocks
                        // dispose the reader, command and connection even when reading throws.
                        cn.Open();
                        using (SqlDataReader dr = cm.ExecuteReader())
                        {
                            while (dr.Read())
                            {
                                SpeedInvoiceVasetehDATA TheData = new SpeedInvoiceVasetehDATA();
                                // Convert.ToInt32 and Convert.ToDecimal throw InvalidCastException
                                // on DBNull, so a NULL in any of these columns fails the whole
                                // read.
                                TheData.SpeedInvoiceVasetehId = Convert.ToInt32(dr["SpeedInvoiceVasetehId"]);
                                TheData.SanadId = Convert.ToInt32(dr["SanadId"]);
                                TheData.VasetehId = Convert.ToInt32(dr["VasetehId"]);
                                TheData.SpeedInvoiceId = SpeedInvoiceId;
                                TheData.Darsad_Porsant = Convert.ToDecimal(dr["Darsad_Porsant"]);
                                TheData.Price = Convert.ToDecimal(dr["Price"]);
                                TheData.Value_Porsant = Convert.ToDecimal(dr["Value_Porsant"]);
                                TheList.Add(TheData);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        throw;
                    }
                }
            }
            return TheList;
        }

        /// <summary>
        /// Runs on the caller's open command, so the delete shares its connection and transaction;
        /// parameters are cleared first because the command may still carry those of an earlier
        /// statement.
        /// </summary>
        public void Delete(int SpeedInvoiceId, SqlCommand theCommand)
        {
            theCommand.CommandType = CommandType.Text;
            theCommand.CommandText = "delete  From SpeedInvoiceVaseteh where SpeedInvoiceId=@SpeedInvoiceId";
            theCommand.Parameters.Clear();
            theCommand.Parameters.AddWithValue("@SpeedInvoiceId", SpeedInvoiceId);
            theCommand.ExecuteNonQuery();
        }

        /// <summary>
        /// Inserts one row on a fresh connection that Dapper opens and closes. Values are written
        /// exactly as given, with nothing computed here.
        /// </summary>
        public void InsertSpeedInvoiceVaseteh(SpeedInvoiceVasetehDATA SpeedInvoiceVaseteh_Data)
        {
            using (IDbConnection db = new SqlConnection(_ConSTR))
            {
                string query = "Insert Into SpeedInvoiceVaseteh " +
                               " (SpeedInvoiceId,SanadId,VasetehId,Darsad_Porsant,Price,Value_Porsant)" +
                               "        values  " +
                               " (@SpeedInvoiceId,@SanadId,@VasetehId,@Darsad_Porsant,@Price,@Value_Porsant) ";
                db.Execute(query,
                    new
                    {
                        @SpeedInvoiceId = SpeedInvoiceVaseteh_Data.SpeedInvoiceId,
                        @SanadId = SpeedInvoiceVaseteh_Data.SanadId,
                        @VasetehId = SpeedInvoiceVaseteh_Data.VasetehId,
                        @Darsad_Porsant = SpeedInvoiceVaseteh_Data.Darsad_Porsant,
                        @Price = SpeedInvoiceVaseteh_Data.Price,
                        @Value_Porsant = SpeedInvoiceVaseteh_Data.Value_Porsant
                    }, commandType: CommandType.Text);
            }
        }
    }
}
