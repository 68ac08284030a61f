/*
 * Stores the adjustment lines of a speed invoice in the SpeedInvoiceAdjustment table: listing the
 * lines of one invoice, inserting one line, deleting all lines of an invoice, and reading the
 * amount for one adjustment model. Most methods open their own connection through Dapper. The
 * Delete overload that takes a SqlCommand runs on the caller's connection instead, so it joins any
 * transaction set on that command. The list read, insert and deletes let errors reach the caller,
 * while the amount read returns 0 on any failure.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Configuration;
using System.Data.SqlClient;
using Dapper;
using System.Data;
using IxleMex.MODEL.DATA;

namespace IxleMex.MODEL.DA
{
    public class SpeedInvoiceAdjustmentDA
    {

        private string _ConSTR;

        public SpeedInvoiceAdjustmentDA()
        {
            _ConSTR = ConfigurationManager.ConnectionStrings["MyConstring"].ConnectionString;
        }

        /// <summary>
        /// Returns an empty list when the invoice has no lines; rows come back in whatever order
        /// SQL Server picks, since the query has no ORDER BY.
        /// </summary>
        public IList<SpeedInvoiceAdjustmentDATA> GetSpeedInvoiceAdjustmentBySpeedInvoiceIdByDapper(int SpeedInvoiceId)
        {
            IList<SpeedInvoiceAdjustmentDATA> theSpeedInvoiceAdjustmentDataList = new List<SpeedInvoiceAdjustmentDATA>();

            try
            {
                using (IDbConnection db = new SqlConnection(_ConSTR))
                {
                    string Q = "SELECT     SpeedInvoiceAdjustmentId, SpeedInvoiceId, AdjustmentId, IsPercent, BaseValue, Amount, CommentLine, " +
                              "SpeedInvoiceAdjustmentModel " +
                              "  FROM         dbo.SpeedInvoiceAdjustment" +
                              "  Where SpeedInvoiceId=@SpeedInvoiceId";


                    theSpeedInvoiceAdjustmentDataList = db.Query<SpeedInvoiceAdjustmentDATA>(Q,
                        new { SpeedInvoiceId = SpeedInvoiceId }).ToList();
                }
            }
            catch (Exception)
            {
                throw;
            }

            return theSpeedInvoiceAdjustmentDataList;
        }

        public void InsertForAndroidByDapper(SpeedInvoiceAdjustmentDATA SpeedInvoiceAdjustment_Data)
        {
            using (IDbConnection db = new SqlConnection(_ConSTR))
            {
                string Query = "Insert Into SpeedInvoiceAdjustment " +
                                " (AdjustmentId,SpeedInvoiceId,IsPercent,        BaseValue,Amount,CommentLine,SpeedInvoiceAdjustmentModel)       " +
                                " values   " +
                                " (@AdjustmentId, @SpeedInvoiceId, @IsPercent,       @BaseValue, @Amount, @CommentLine, @SpeedInvoiceAdjustmentModel) ";

                db.Execute(Query,
                    new
                    {
                        AdjustmentId = SpeedInvoiceAdjustment_Data.AdjustmentId,
                        SpeedInvoiceId = SpeedInvoiceAdjustment_Data.SpeedInvoiceId,
                        IsPercent = SpeedInvoiceAdjustment_Data.Ispercent,
                        BaseValue = SpeedInvoiceAdjustment_Data.BaseValue,
                        Amount = SpeedInvoiceAdjustment_Data.Amount,
                        CommentLine = SpeedInvoiceAdjustment_Data.CommentLine,
                        SpeedInvoiceAdjustmentModel = SpeedInvoiceAdjustment_Data.SpeedInvoiceAdjustmentModel
                    });

            }
        }

        /// <summary>
        /// CommandType is reset to Text because the shared command may last have run a stored
        /// procedure, and Parameters.Clear drops parameters from that earlier use. Removes every
        /// line of the invoice, and affects zero rows when there are none.
        /// </summary>
        public void Delete(int SpeedInvoiceId, SqlCommand theCommand)
        {
            theCommand.CommandType = CommandType.Text;
            theCommand.CommandText = "delete from SpeedInvoiceAdjustment " +
                                     "where SpeedInvoiceId=@SpeedInvoiceId";
            theCommand.Parameters.Clear();
            theCommand.Parameters.AddWithValue("@SpeedInvoiceId", SpeedInvoiceId);
            theCommand.ExecuteNonQuery();

        }

        /// <summary>
        /// Same delete on a fresh connection, outside any caller transaction; errors reach the
        /// caller.
        /// </summary>
        public void Delete(int SpeedInvoiceId)
        {
            using (IDbConnection db = new SqlConnection(_ConSTR))
            {
                string Query = "delete from SpeedInvoiceAdjustment " +
                                " where SpeedInvoiceId=@SpeedInvoiceId";

                db.Execute(Query, new { SpeedInvoiceId = SpeedInvoiceId });

            }
        }

        public decimal GetSpeedInvoiceAdjustmentAmountByModel(int SpeedInvoiceId, int SpeedInvoiceAdjustmentModel)
        {
            decimal Amount;
            Amount = 0;
            try
            {
                using (IDbConnection db = new SqlConnection(_ConSTR))
                {
                    string Q = "SELECT     ISNULL(Amount, 0) AS Amount " +
                                " FROM dbo.SpeedInvoiceAdjustment " +
                                " WHERE(SpeedInvoiceId = @SpeedInvoiceId) AND " +
                                " (SpeedInvoiceAdjustmentModel = @SpeedInvoiceAdjustmentModel)";
                    // ISNULL maps a NULL Amount to 0, and FirstOrDefault gives 0 when no row
                    // matches. When several rows share the model, only the first is returned, and
                    // without ORDER BY which one is not fixed. Any exception is swallowed, so 0
                    // also stands for a failed query.
                    Amount = db.Query<decimal>(Q, new
                    {
                        SpeedInvoiceId = SpeedInvoiceId,
                        SpeedInvoiceAdjustmentModel = SpeedInvoiceAdjustmentModel
                    }).FirstOrDefault();

                }
            }
            catch (Exception)
            {
            }
            return Amount;
        }
    }
}
