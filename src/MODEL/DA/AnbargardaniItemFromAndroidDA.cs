/*
 * Inserts one item row into AnbargardaniItemFromAndroid per call, with its own connection, and
 * returns nothing. Each item carries AnbargardaniFromAndroidId, so the header must be inserted
 * first and its returned identity set on every item before this call.
 */
using Dapper;
using IxleMex.MODEL.DATA;
using System;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;

namespace IxleMex.MODEL.DA
{
    public class AnbargardaniItemFromAndroidDA
    {
        private string _ConSTR;
        public AnbargardaniItemFromAndroidDA()
        {
            _ConSTR = ConfigurationManager.ConnectionStrings["MyConstring"].ConnectionString;
        }

        #region Metods

        public void InsertByDapper(AnbargardaniItemFromAndroidDATA AnbargardaniItemFromAndroid_Data)
        {
            try
            {
                using (IDbConnection db = new SqlConnection(_ConSTR))
                {


                    string sql = " Insert Into AnbargardaniItemFromAndroid  (AnbargardaniFromAndroidId,ProductId,ProductCode,ProductFanniCode,ProductName,Shomaresh) " +
                                     "  values                             (@AnbargardaniFromAndroidId,@ProductId,@ProductCode,@ProductFanniCode,@ProductName,@Shomaresh) ";
                    // Execute runs the insert without reading any result set; the affected row
                    // count it returns is discarded.
                    db.Execute(sql, new
                    {
                        AnbargardaniItemFromAndroid_Data.AnbargardaniFromAndroidId,
                        AnbargardaniItemFromAndroid_Data.ProductId,
                        AnbargardaniItemFromAndroid_Data.ProductCode,
                        AnbargardaniItemFromAndroid_Data.ProductFanniCode,
                        AnbargardaniItemFromAndroid_Data.ProductName,
                        AnbargardaniItemFromAndroid_Data.Shomaresh
                    });

                }

            }
            catch (Exception)
            {

                // Unlike the header insert, which returns 0 on failure, errors here propagate to
                // the caller unchanged with their original stack trace.
                throw;
            }
        }
        #endregion
    }

}
