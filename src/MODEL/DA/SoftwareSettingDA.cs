/*
 * Reads and writes global settings in the Setup1 table, one row per Name with separate integer,
 * decimal, boolean, date and string columns. Update methods open their own connection through
 * Dapper and rethrow errors. Insert methods instead run on a SqlCommand the caller supplies, so
 * they share its already opened connection and any transaction set on it. Getters differ on a
 * missing row: the integer getter gives 0, the date getter gives the current time, and the
 * decimal, string and boolean getters swallow every error and return defaults.
 */
using System;
using System.Linq;
using System.Configuration;
using System.Data.SqlClient;
using Dapper;
using System.Data;
namespace IxleMex.MODEL.DA
{
    public class SoftwareSettingDA
    {

        private string _ConSTR;

        /// <summary>
        /// The connection string is read once per instance from the MyConstring entry; accessing
        /// ConnectionString on a missing entry throws here, before any query runs.
        /// </summary>
        public SoftwareSettingDA()
        {
            _ConSTR = ConfigurationManager.ConnectionStrings["MyConstring"].ConnectionString;
        }

        /// <summary>
        /// Sets IntegerValue on every row whose Name matches; when no row matches nothing changes
        /// and no error is raised, so the row must already exist, for example from InsertInteger.
        /// </summary>
        public void UpdateIdByDapper(string Name, int IntegerValue)
        {
            try
            {
                using (IDbConnection db = new SqlConnection(_ConSTR))
                {
                    string Query = "update Setup1 set IntegerValue=@IntegerValue  where Name=@Name ";
                   
                    db.Execute(Query, new { IntegerValue = IntegerValue, Name = Name });

                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Same pattern as UpdateIdByDapper for the DecimalValue column; the catch only rethrows,
        /// so callers receive SQL and connection errors unchanged.
        /// </summary>
        public void UpdateDecimalByDapper(string Name, decimal DecimalValue)
        {
            try
            {
                using (IDbConnection db = new SqlConnection(_ConSTR))
                {
                    string Query = "update Setup1 set DecimalValue=@DecimalValue  where Name=@Name";

                    db.Execute(Query,
                        new { DecimalValue = DecimalValue, Name = Name });

                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        public void UpdateBoolByDapper(string Name, bool BooleanValue)
        {
            try
            {
                using (IDbConnection db = new SqlConnection(_ConSTR))
                {
                    string Query = "update Setup1 set BooleanValue=@BooleanValue  where Name=@Name";

                    db.Execute(Query,
                        new { BooleanValue = BooleanValue, Name = Name });

                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        public void UpdateDateByDapper(string Name, DateTime DateValue)
        {
            try
            {
                using (IDbConnection db = new SqlConnection(_ConSTR))
                {
                    string Query = "update Setup1 set DateValue=@DateValue  where Name=@Name";

                    db.Execute(Query,
                        new { DateValue = DateValue, Name = Name });

                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Dapper sends a null StringValue as SQL NULL, which later reads back as null rather than
        /// the empty-string default.
        /// </summary>
        public void UpdateStringByDapper(string Name, string StringValue)
        {
            try
            {
                using (IDbConnection db = new SqlConnection(_ConSTR))
                {
                    string Query = "update Setup1 set StringValue=@StringValue  where Name=@Name";

                    db.Execute(Query,
                        new { StringValue = StringValue, Name = Name });

                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Reuses the caller's command, so its connection must already be open and the insert runs
        /// inside whatever transaction the caller attached. Clearing parameters first drops those
        /// left by an earlier statement on the same command, which would otherwise be sent with
        /// this one too.
        /// </summary>
        public void InsertInteger(string Name, int IntegerValue, SqlCommand theCommand)
        {
            theCommand.CommandText = "Insert Into Setup1  " +
                                    " (Name,IntegerValue ) " +
                                    " Values  " +
                                    " (@Name,@IntegerValue)";
            theCommand.Parameters.Clear();
            theCommand.Parameters.AddWithValue("@Name", Name);
            theCommand.Parameters.AddWithValue("@IntegerValue", IntegerValue);
            // Only Name and IntegerValue are written; the other value columns get their table
            // defaults or NULL. Nothing checks for an existing Name, so inserting one name twice
            // can leave two rows unless the table forbids it, after which GetIdByNameByDapper and
            // GetDateByNameByDapper throw and the other getters return their defaults.
            theCommand.ExecuteNonQuery();
        }

        public int GetIdByNameByDapper(string Name)
        {
            int Content = 0;
            try
            {
                using (IDbConnection db = new SqlConnection(_ConSTR))
                {
                    string Query = "select IntegerValue from Setup1 where Name=@Name";

                    // QuerySingleOrDefault yields 0 when no row matches, so a missing setting
                    // reads as 0; more than one matching row throws, and the rethrow passes that
                    // to the caller.
                    Content = db.QuerySingleOrDefault<int>(Query, new { Name = Name });

                }
            }
            catch (Exception)
            {
                throw;
            }
            return Content;
        }

        /// <summary>
        /// Same command-sharing pattern as InsertInteger, writing only DecimalValue; AddWithValue
        /// takes the parameter type from the decimal argument.
        /// </summary>
        public void InsertDecimal(string Name, decimal DecimalValue, SqlCommand theCommand)
        {
            theCommand.CommandText = "Insert Into Setup1  " +
                                    " (Name,DecimalValue ) " +
                                    " Values  " +
                                    " (@Name,@DecimalValue)";
            theCommand.Parameters.Clear();
            theCommand.Parameters.AddWithValue("@Name", Name);
            theCommand.Parameters.AddWithValue("@DecimalValue", DecimalValue);
            theCommand.ExecuteNonQuery();
        }

        public decimal GetDecimalByNameByDapper(string Name)
        {
            decimal Content;
            Content = 0;
            try
            {
                using (IDbConnection db = new SqlConnection(_ConSTR))
                {
                    string Query = "select DecimalValue from Setup1 where Name=@Name";

                    // Unlike the integer getter, QuerySingle throws for a missing row, and the
                    // empty catch turns that, like any connection or SQL error, into 0.
                    Content = db.QuerySingle<decimal>(Query, new { Name = Name });

                }
            }
            catch (Exception)
            {
            }
            return Content;
        }

        public void InsertString(string Name, string StringValue, SqlCommand theCommand)
        {
            theCommand.CommandText = "Insert Into Setup1  " +
                                    " (Name,StringValue ) " +
                                    " Values  " +
                                    " (@Name,@StringValue)";
            theCommand.Parameters.Clear();
            theCommand.Parameters.AddWithValue("@Name", Name);
            theCommand.Parameters.AddWithValue("@StringValue", StringValue);
            theCommand.ExecuteNonQuery();
        }

        public string GetStringByNameByDapper(string Name)
        {
            string Content = "";

            try
            {
                using (IDbConnection db = new SqlConnection(_ConSTR))
                {
                    string Query = "select StringValue from Setup1 where Name=@Name";

                    // Returns the empty string when the row is missing or duplicated or the query
                    // fails, but null when the row exists with a NULL StringValue.
                    Content = db.QuerySingle<string>(Query, new { Name = Name });

                }
            }
            catch (Exception)
            {
            }
            return Content;
        }

        public void InsertDate(string Name, DateTime DateValue, SqlCommand theCommand)
        {
            theCommand.CommandText = "Insert Into Setup1  " +
                                    " (Name,DateValue ) " +
                                    " Values  " +
                                    " (@Name,@DateValue)";
            theCommand.Parameters.Clear();
            theCommand.Parameters.AddWithValue("@Name", Name);
            theCommand.Parameters.AddWithValue("@DateValue", DateValue);
            theCommand.ExecuteNonQuery();
        }

        public DateTime GetDateByNameByDapper(string Name)
        {
            DateTime Content = DateTime.Now;
            try
            {
                using (IDbConnection db = new SqlConnection(_ConSTR))
                {
                    string Query = "select DateValue from Setup1 where Name=@Name";

                    // A missing row and a NULL DateValue both give null here, which is replaced by
                    // the current local time, so callers never get a null date; a duplicate row or
                    // a database error still throws.
                    Content = db.QuerySingleOrDefault<DateTime?>(Query, new { Name = Name }) ?? DateTime.Now;

                }
            }
            catch (Exception)
            {
                throw;
            }
            return Content;
        }

        public void InsertBoolean(string Name, bool BooleanValue, SqlCommand theCommand)
        {
            theCommand.CommandText = "Insert Into Setup1  " +
                                     " (Name,BooleanValue ) " +
                                     " Values  " +
                                     " (@Name,@BooleanValue)";
            theCommand.Parameters.Clear();
            theCommand.Parameters.AddWithValue("@Name", Name);
            theCommand.Parameters.AddWithValue("@BooleanValue", BooleanValue);
            theCommand.ExecuteNonQuery();
        }

        public bool GetBoolByNameByDapper(string Name)
        {
            Boolean Content = false;
            try
            {
                using (IDbConnection db = new SqlConnection(_ConSTR))
                {
                    string Query = "select BooleanValue from Setup1 where Name=@Name";

                    // Any failure, including a missing row, yields false, the same value a stored
                    // false gives.
                    Content = db.QuerySingle<Boolean>(Query, new { Name = Name });
                }
            }
            catch (Exception)
            {
            }
            return Content;
        }
    }
}
