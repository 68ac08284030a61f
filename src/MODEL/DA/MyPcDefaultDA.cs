/*
 * Reads per-machine settings from the MyPcDefault table, where a row is found by a PcName and a
 * Name and holds a string, boolean or integer value. Each value type has two methods: one takes an
 * explicit PcName, and the other uses the local host name, trimmed and lowercased. Every method
 * opens its own connection from the MyConstring connection string and runs one parameterised
 * query. A failed query gives that type's default: an empty string, false or 0.
 */
using IxleMex.MODEL.DATA;
using System;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Net;
using Dapper;
namespace IxleMex.MODEL.DA
{
    public class MyPcDefaultDA
    {
        /// <summary>
        /// The constructor reads the connection string once and every method reuses it, but each
        /// call still opens and disposes its own connection.
        /// </summary>
        string _ConSTR;
        public MyPcDefaultDA()
        {
            // If MyConstring is missing from the configuration, the indexer yields null and this
            // line throws, so the object cannot be built.
            _ConSTR = ConfigurationManager.ConnectionStrings["MyConstring"].ConnectionString;

        }
      
        /// <summary>
        /// QuerySingle throws when no row or more than one row matches the PcName and Name pair.
        /// The empty catch turns that, and any connection or SQL failure, into the empty string set
        /// above.
        /// </summary>
        public string GetStringByNameByDapper(string PcName, string Name)
        {
            string Result = "";
            try
            {
                using (IDbConnection cn = new SqlConnection(_ConSTR))
                {

                    string QueryText = @"select StringValue from MyPcDefault  where  PcName=@PcName AND Name=@Name";
                    Result = cn.QuerySingle<string>(QueryText, new { PcName, Name }, commandType: CommandType.Text);

                }
            }
            catch (Exception)
            {

            }
            return Result;
        }
        public string GetStringFromServerByNameByDapper(string Name)
        {
            string Result = "";
// The machine key is the host name trimmed and lowercased, so a host named POS-01 is looked up as
// pos-01. This call sits outside the try, so anything it throws reaches the caller.
string pc = System.Net.Dns.GetHostName().Trim().ToLower();

            try
        {
                using (IDbConnection cn = new SqlConnection(_ConSTR))
                {

                    string QueryText = @"select StringValue from MyPcDefault  where  PcName=@PcName AND Name=@Name";
                    Result = cn.QuerySingle<string>(QueryText, new { PcName= pc, Name }, commandType: CommandType.Text);

                }
            }
            catch (Exception)
            {

            }
            return Result;
        }
        /// <summary>
        /// Same lookup as the string version but on BooleanValue. A missing, duplicated or failing
        /// row gives false, which callers cannot tell apart from a stored false.
        /// </summary>
        public bool GetBoolByNameByDapper(string PcName, string Name)
        {
            bool Result = false;
            try
            {
                using (IDbConnection cn = new SqlConnection(_ConSTR))
                {

                    string QueryText = @"select BooleanValue from MyPcDefault  where  PcName=@PcName AND Name=@Name";
                    Result = cn.QuerySingle<bool>(QueryText, new { PcName, Name }, commandType: CommandType.Text);

                }
            }
            catch (Exception)
            {

            }
            return Result;
        }
        public bool GetBoolFromServerByNameByDapper(string Name)
        {
            bool Result = false;
            string pc = System.Net.Dns.GetHostName().Trim().ToLower();

            try
            {
                using (IDbConnection cn = new SqlConnection(_ConSTR))
                {

                    string QueryText = @"select BooleanValue from MyPcDefault  where  PcName=@PcName AND Name=@Name";
                    Result = cn.QuerySingle<bool>(QueryText, new { PcName = pc, Name }, commandType: CommandType.Text);

                }
            }
            catch (Exception)
            {

            }
            return Result;
        }
        /// <summary>
        /// Returns IntegerValue for the pair, or 0 when the query fails or does not find exactly
        /// one row.
        /// </summary>
        public int GetIdByNameByDapper(string PcName, string Name)
        {
            int Result = 0;
            try
            {
                using (IDbConnection cn = new SqlConnection(_ConSTR))
                {

                    string QueryText = @"select IntegerValue from MyPcDefault  where  PcName=@PcName AND Name=@Name";
                    Result = cn.QuerySingle<int>(QueryText, new { PcName, Name }, commandType: CommandType.Text);

                }
            }
            catch (Exception)
            {
               
            }
            return Result;
        }
        public int GetIdFromServerByNameByDapper(string Name)
        {
            int Result = 0;
            string pc = System.Net.Dns.GetHostName().Trim().ToLower();

            try
            {
                using (IDbConnection cn = new SqlConnection(_ConSTR))
                {

                    string QueryText = @"select IntegerValue from MyPcDefault  where  PcName=@PcName AND Name=@Name";
                    Result = cn.QuerySingle<int>(QueryText, new { PcName = pc, Name }, commandType: CommandType.Text);

                }
            }
            catch (Exception)
            {

            }
            return Result;
        }
    }
}
