/*
 * Queries the Users table with Dapper to return user lists and single users. The two list methods
 * splice a caller-built Criteria string directly into the SQL text, so its contents become part of
 * the statement. The single-user lookup binds its id as a parameter.
 */
using IxleMex.MODEL.DATA;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using Dapper;


namespace IxleMex.MODEL.DA
{
    public class UserDA
    {
        private string _ConSTR;
        public UserDA()
        {
            _ConSTR = ConfigurationManager.ConnectionStrings["MyConstring"].ConnectionString;
        }

        /// <summary>
        /// Criteria is placed between the FROM clause and ORDER BY UserName, with spaces on both
        /// sides. It must therefore be empty or a clause such as "where IsActive=1", and it must
        /// not carry its own ORDER BY.
        /// </summary>
        public List<UserDATA> GetAllUserByDapper(string Criteria)
        {
            List<UserDATA> TheList = new List<UserDATA>();
            try
            {
                using (IDbConnection db = new SqlConnection(_ConSTR))
                {
                    string query = " SELECT     TOP (100) PERCENT UserId, UserName " +
                                    " FROM    dbo.Users " + Criteria + " ORDER BY UserName";
                    TheList = db.Query<UserDATA>(query,
                        null, commandType: CommandType.Text).ToList();
                }
            }
            catch (Exception ex)
            {
                throw;
            }
            return TheList;
        }

        /// <summary>
        /// Selects the full user record, including the password and permission flags, and returns
        /// null when no user has the given id.
        /// </summary>
        public UserDATA GetUserByIdByDapper(int UserId)
        {
            UserDATA _UserData = new UserDATA();
            try
            {
                using (IDbConnection db = new SqlConnection(_ConSTR))
                {
                    string query = " SELECT   UserId,UserName,UserPassword,SuperVisor,IsActive,FewGuest, " +
                                    " NoLessInEdit,NoDelInEdit,DeleteRestForiInvoice,CanResendAnbargardaniFromAndroid " +
                                    " FROM    dbo.Users " +
                                    " Where UserId=@UserId ";
                    _UserData = db.Query<UserDATA>(query,
                        new
                        {
                            @UserId = UserId,
                        }, commandType: CommandType.Text).FirstOrDefault();
                }
            }
            catch (Exception ex)
            {
                _UserData = null;
                throw;
            }
            return _UserData;
        }


        /// <summary>
        /// Unlike GetAllUserByDapper, Criteria goes at the very end with no ORDER BY added, so it
        /// may carry its own ordering. CanResendAnbargardaniFromAndroid is not selected and keeps
        /// its default on the returned objects.
        /// </summary>
        public List<UserDATA> FindAllUser(string Criteria)
        {
            List<UserDATA> TheList = new List<UserDATA>();
            try
            {
                using (IDbConnection db = new SqlConnection(_ConSTR))
                {
                    string query = " SELECT     TOP (100) PERCENT UserId, UserName , UserPassword , SuperVisor , IsActive,FewGuest, NoLessInEdit,NoDelInEdit ,DeleteRestForiInvoice " +
                                    " FROM         dbo.Users " + Criteria;
                    TheList = db.Query<UserDATA>(query,
                        null, commandType: CommandType.Text).ToList();
                }
            }
            catch (Exception ex)
            {
                throw;
            }
            return TheList;
        }
    }
}
