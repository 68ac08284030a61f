/*
 * Reads adjustment records and their adjustment types from SQL Server with Dapper, each method
 * opening and disposing its own connection. AdjustmentDA loads one adjustment by key and then
 * calls AdjustmentTypeDA.GetById to fill its type, or lists all adjustments without types;
 * AdjustmentTypeDA serves single and full lookups of types. Both classes read the same configured
 * connection string when constructed and keep no other state.
 */
using Dapper;
using IxleMex.MODEL.DATA;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Linq;


namespace IxleMex.MODEL.DA
{
    public class AdjustmentDA
    {
        /// <summary>
        /// Set once in the constructor; the ConnectionStrings indexer returns null for a missing
        /// entry, so construction throws a NullReferenceException rather than failing later at
        /// query time.
        /// </summary>
        private string _ConSTR;

        public AdjustmentDA()
        {
            _ConSTR = ConfigurationManager.ConnectionStrings["MyConstring"].ConnectionString;
        }
        #region Find
        public AdjustmentDATA GetByIdByDapper(int AdjustmentId)
        {
            AdjustmentTypeDA AdjustmentTypeDA = new AdjustmentTypeDA();
            AdjustmentDATA Adjustment = new AdjustmentDATA();
            try
            {

                using (IDbConnection db = new SqlConnection(_ConSTR))
                {
                    string sql = "SELECT    AdjustmentId, AdjustmentTypeId, SarfaslId, AdjustmentName,AdjustmentAliasName  , IsPercent , BaseValue, myTimeStamp " +
                                " FROM         dbo.Adjustment " +
                                " WHERE     (AdjustmentId = @AdjustmentId)";

                    // FirstOrDefault replaces the placeholder object created above with null when
                    // no row has this key, and the null check below then skips the type lookup so
                    // the method returns null.
                    Adjustment = db.Query<AdjustmentDATA>(sql, new { AdjustmentId }).FirstOrDefault();
                }
            }
            catch (Exception)
            {
                throw;
            }
            if (Adjustment != null)
            {
                // Runs after the first connection is disposed and opens a second one inside
                // AdjustmentTypeDA; if no type row matches, theAdjusmentType is left null.
                Adjustment.theAdjusmentType = AdjustmentTypeDA.GetById(Adjustment.AdjustmentTypeId);
            }
            return Adjustment;
        }

        public List<AdjustmentDATA> FindAllAdjustment()
        {
            List<AdjustmentDATA> lstData = new List<AdjustmentDATA>();
            try
            {

                using (IDbConnection db = new SqlConnection(_ConSTR))
                {

                    // TOP (100) PERCENT keeps every row; unlike the single lookup, this query
                    // omits myTimeStamp and the rows come back without theAdjusmentType filled.
                    string sql = "SELECT   TOP (100) PERCENT   AdjustmentId, AdjustmentTypeId, SarfaslId, AdjustmentName,AdjustmentAliasName ,  IsPercent , BaseValue  FROM         dbo.Adjustment ";


                    lstData = db.Query<AdjustmentDATA>(sql, null).ToList();
                }
            }
            catch (Exception ex)
            {

                throw;
            }
            return lstData;
        }
        #endregion

    }
    public class AdjustmentTypeDA
    {


        private string _ConSTR;

        public AdjustmentTypeDA()
        {
            _ConSTR = ConfigurationManager.ConnectionStrings["MyConstring"].ConnectionString;
        }
        #region Find
        public AdjustmentTypeDATA GetById(int AdjustmentTypeId)
        {
            AdjustmentTypeDATA AdjustmentType = new AdjustmentTypeDATA();
            try
            {

                using (IDbConnection db = new SqlConnection(_ConSTR))
                {

                    string sql = "SELECT    AdjustmentTypeId, AdjustmentTypeName  " +
                                    " FROM         dbo.AdjustmentType  where AdjustmentTypeId=@AdjustmentTypeId";



                    // Yields null when no type has this key, replacing the empty object created
                    // above.
                    AdjustmentType = db.Query<AdjustmentTypeDATA>(sql, new { AdjustmentTypeId }).FirstOrDefault();
                }
            }
            catch (Exception )
            {

                throw;
            }


            return AdjustmentType;
        }

        public List<AdjustmentTypeDATA> FindAllAdjustmentType()
        {
            List<AdjustmentTypeDATA> lstData = new List<AdjustmentTypeDATA>();
            try
            {

                using (IDbConnection db = new SqlConnection(_ConSTR))
                {

                    string sql = " SELECT     TOP (100) PERCENT AdjustmentTypeId,AdjustmentTypeName " +
                                 " FROM         dbo.AdjustmentType ";


                    lstData = db.Query<AdjustmentTypeDATA>(sql, null).ToList();
                }
            }
            catch (Exception ex)
            {

                throw;
            }
            return lstData;
        }
        #endregion


   }
}
