/*
 * Lists every row of dbo.Anbar through Dapper on a connection opened and disposed per call, using
 * the configured connection string read when the object is built.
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
    public class AnbarDA
    {
        private string _ConSTR;
        public AnbarDA()
        {
            _ConSTR = ConfigurationManager.ConnectionStrings["MyConstring"].ConnectionString;
        }

        #region Find

        public List<AnbarDATA> FindAllAnbarByDapper()
        {
            List<AnbarDATA> lstAnbar = new List<AnbarDATA>();
            try
            {
               
                using (IDbConnection db = new SqlConnection(_ConSTR))
                {

                    // ISNULL maps a NULL Description in the table to an empty string, so the
                    // mapped objects never carry a null Description.
                    string sql = " SELECT     TOP (100) PERCENT AnbarId, AnbarName , ISNULL(Description,'') AS Description " +
                                 " FROM         dbo.Anbar ";

                    lstAnbar = db.Query<AnbarDATA>(sql, null).ToList();
                }
            }
            catch (Exception )
            {

                throw;
            }
            return lstAnbar;
        }
        #endregion

    }
}
