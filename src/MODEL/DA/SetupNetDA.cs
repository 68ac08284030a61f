/*
 * Reads one per-user setting from the SetupNet table, chosen by user id and setting name, as a
 * string, integer or boolean, each from its own value column. Each getter opens its own connection
 * and asks for exactly one row. On any failure, including no matching row or more than one, it
 * swallows the exception and returns its default: empty string, 0 or false. Callers therefore
 * cannot tell a stored default from a missing setting.
 */
using System;
using System.Linq;
using System.Configuration;
using System.Data.SqlClient;
using Dapper;
using System.Data;

namespace IxleMex.MODEL.DA
{
    public class SetupNetDA
    {
        private string _ConSTR;

        public SetupNetDA()
        {
            _ConSTR = ConfigurationManager.ConnectionStrings["MyConstring"].ConnectionString;
        }

        public string GetStringByNameByDapper(int UserId, string Name)
        {
            string Content = "";
            try
            {
                using (IDbConnection db = new SqlConnection(_ConSTR))
                {
                    string Q = "select StringValue from SetupNet  where  UserId=@UserId AND Name=@Name";

                    // QuerySingle throws when the row count is not exactly one, and the empty
                    // catch turns that into the empty-string default; a row whose StringValue is
                    // NULL comes back as null instead.
                    Content = db.QuerySingle<string>(Q,
                        new { UserId = UserId, Name = Name });

                }
            }
            catch (Exception)
            {
            }
            return Content;
        }
        public int GetIdByNameByDapper(int UserId, string Name)
        {
            int Content = 0;

            try
            {
                using (IDbConnection db = new SqlConnection(_ConSTR))
                {
                    string Q = "select IntegerValue from SetupNet  where  UserId=@UserId AND Name=@Name";

                    Content = db.QuerySingle<int>(Q,
                        new { UserId = UserId, Name = Name });

                }
            }
            catch (Exception)
            {
            }
            return Content;
        }
        public bool GetBoolByNameByDapper(int UserId, string Name)
        {
            bool Content = false;
            try
            {
                using (IDbConnection db = new SqlConnection(_ConSTR))
                {
                    string Q = "select BooleanValue from SetupNet  where  UserId=@UserId AND Name=@Name";

                    Content = db.QuerySingle<bool>(Q,
                        new { UserId = UserId, Name = Name });

                }
            }
            catch (Exception)
            {
            }
            return Content;
        }
    }
}
