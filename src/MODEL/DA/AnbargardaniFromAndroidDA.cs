/*
 * Inserts one header row into AnbargardaniFromAndroid and returns the identity SQL Server assigns
 * to it, opening and disposing a connection for the single call. Failures are not thrown to the
 * caller but turned into a return value of 0.
 */
using Dapper;
using IxleMex.MODEL.DATA;
using System;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;


namespace IxleMex.MODEL.DA
{
    public class AnbargardaniFromAndroidDA
    {
        private string _ConSTR;
        public AnbargardaniFromAndroidDA()
        {
            _ConSTR = ConfigurationManager.ConnectionStrings["MyConstring"].ConnectionString;
        }

        #region Metods
        public int InsertByDapper(AnbargardaniFromAndroidDATA AnbargardaniFromAndroid_Data)
        {
            int _FinalCode = 0;
            try
            {
               

                using (IDbConnection db = new SqlConnection(_ConSTR))
                {
                   
                    // The insert and the SELECT of scope_identity() run as one batch on the same
                    // connection, so the value read back is the identity generated by this insert,
                    // the key the item insert expects in its AnbargardaniFromAndroidId column.
                    string sql = " Insert Into AnbargardaniFromAndroid  (AnbargardaniNumber,AnbargadaniDate,AnbargardaniTime,UserId,Shenaseh,FewRadif) " +
                                    "  values                             (@AnbargardaniNumber,@AnbargadaniDate,@AnbargardaniTime,@UserId,@Shenaseh,@FewRadif) " +
                                    "  select scope_identity() as AnbargardaniFromAndroidId ";
                    _FinalCode = db.QuerySingle<int>(sql, new
                    {
                        AnbargardaniFromAndroid_Data.AnbargardaniNumber,
                        AnbargardaniFromAndroid_Data.AnbargadaniDate,
                        AnbargardaniFromAndroid_Data.AnbargardaniTime,
                        AnbargardaniFromAndroid_Data.UserId,
                        AnbargardaniFromAndroid_Data.Shenaseh,
                        AnbargardaniFromAndroid_Data.FewRadif
                    });
                   
                }

            }
            catch (Exception)
            {
                // Any exception, such as a failed connection or a constraint violation, ends here,
                // so callers must treat 0 as failure.
                _FinalCode = 0;
            }

            return _FinalCode;
        }
        #endregion
    }
  
}
