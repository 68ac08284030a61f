/*
 * Starts one database server process for the whole test run and gives every database test empty
 * tables and an empty print folder. ServiceFixture finds the repository root and creates a
 * uniquely named temp folder. It sets STI_PRINT_DIR and the working directory, then launches the
 * server DLL with the port from the MyConstring connection string, a new database file and the
 * schema script, and waits for it to report that it is listening. ServiceTest puts its subclasses
 * in the "Service" collection, so they share that single fixture and do not run in parallel. Db
 * opens a fresh SqlConnection for each call.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace IxleMex.Tests
{
    /// <summary>
    /// Starts the SQL Server stand-in once for the test run on a fresh database made from
    /// App_Data/IxleMex.sql, and points the Stimulsoft stand-in's print files at a fresh folder.
    /// </summary>
    public sealed class ServiceFixture : IDisposable
    {
        /// <summary>
        /// Static fields initialize in textual order, so this must stay above WebRoot and Schema,
        /// which are built from it.
        /// </summary>
        public static readonly string Repo = FindRepo();
        public static readonly string WebRoot = Path.Combine(Repo, "src");
        public static readonly string Schema = Path.Combine(WebRoot, "App_Data", "IxleMex.sql");
        public readonly string PrintDir;
        private readonly string folder;
        private readonly Process server;

        public ServiceFixture()
        {
            // The GUID in N format makes the folder unique to this run, so the database file and
            // print files never collide with a leftover run.
            folder = Path.Combine(Path.GetTempPath(), "ixlemex-tests-" + Guid.NewGuid().ToString("N"));
            PrintDir = Path.Combine(folder, "prints");
            Directory.CreateDirectory(PrintDir);
            // This is set before the server starts, and a process started without the shell
            // inherits the current environment, so the child sees it too.
            Environment.SetEnvironmentVariable("STI_PRINT_DIR", PrintDir);
            Environment.CurrentDirectory = WebRoot;
            var port = new SqlConnectionStringBuilder(Db.ConnectionString).DataSource.Split(',')[1];
            // The arguments are the server DLL, the port, the database file and the schema script,
            // with each path quoted in case it contains spaces.
            var start = new ProcessStartInfo("dotnet")
            {
                Arguments = string.Format("\"{0}\" {1} \"{2}\" \"{3}\"",
                    Path.Combine(Repo, "stubs", "SqlServer", "bin", "Debug", "net10.0", "SqlServer.dll"), port,
                    Path.Combine(folder, "IxleMex.db"), Schema),
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
            };
            server = Process.Start(start);
            string line;
            // This blocks until a line containing "listening" appears; ReadLine returns null only
            // when the output closes, which means the process ended before it was ready.
            while ((line = server.StandardOutput.ReadLine()) != null && !line.Contains("listening")) { }
            if (line == null)
                throw new InvalidOperationException("SQL Server stand-in did not start: " + server.StandardError.ReadToEnd());
            // After startup, stdout is drained on a background thread and stderr asynchronously,
            // so a full pipe buffer cannot stall the server during the tests.
            new System.Threading.Thread(() => server.StandardOutput.ReadToEnd()) { IsBackground = true }.Start();
            server.BeginErrorReadLine();
        }

        public void Dispose()
        {
            if (!server.HasExited)
                server.Kill();
            // This waits up to five seconds so the killed process can release the database file
            // before its folder is deleted.
            server.WaitForExit(5000);
            // An IOException from a file still in use is swallowed, which leaves the temp folder
            // behind rather than failing the run.
            try { Directory.Delete(folder, true); } catch (IOException) { }
        }

        private static string FindRepo()
        {
            // This walks up from the test binary folder to the first ancestor that contains
            // "stubs"; if none does, dir becomes null and the loop throws.
            var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (!Directory.Exists(Path.Combine(dir.FullName, "stubs")))
                dir = dir.Parent;
            return dir.FullName;
        }
    }

    /// <summary>
    /// This binds the name "Service" to one ServiceFixture, which is created before the first test
    /// in the collection and disposed after the last.
    /// </summary>
    [CollectionDefinition("Service")]
    public class ServiceCollection : ICollectionFixture<ServiceFixture> { }

    /// <summary>
    /// Base of the tests that need the database: each test starts on empty tables.
    /// </summary>
    [Collection("Service")]
    public abstract class ServiceTest
    {
        /// <summary>
        /// Table names are read once from the schema's "CREATE TABLE dbo.X" statements, so a table
        /// declared in any other form is not emptied between tests.
        /// </summary>
        private static readonly string[] Tables = Regex.Matches(File.ReadAllText(ServiceFixture.Schema), @"CREATE TABLE dbo\.(\w+)")
            .Cast<Match>().Select(m => m.Groups[1].Value).ToArray();
        /// <summary>
        /// xUnit builds a new test class instance for each test, so every test also gets its own
        /// service object.
        /// </summary>
        protected readonly IxleMex Service = new IxleMex();
        protected readonly ServiceFixture Fixture;

        protected ServiceTest(ServiceFixture fixture)
        {
            Fixture = fixture;
            // The DELETEs are sent as one batch in schema order; for tables A and B the batch is
            // "DELETE FROM dbo.A\nDELETE FROM dbo.B".
            Db.Exec(string.Join("\n", Tables.Select(t => "DELETE FROM dbo." + t)));
            // Clearing the folder is what lets Prints return only the files written by the current
            // test.
            foreach (var file in Directory.GetFiles(fixture.PrintDir))
                File.Delete(file);
        }

        /// <summary>The print files written since the test began, oldest first.</summary>
        protected List<string> Prints()
        {
            // The files are sorted by full path with ordinal comparison, so "oldest first" holds
            // only as far as the file names sort in the order they were written.
            return Directory.GetFiles(Fixture.PrintDir).OrderBy(f => f, StringComparer.Ordinal).Select(File.ReadAllText).ToList();
        }
    }

    /// <summary>
    /// T-SQL through SqlClient, for seeding and reading rows.
    /// </summary>
    public static class Db
    {
        public static string ConnectionString
        {
            get { return ConfigurationManager.ConnectionStrings["MyConstring"].ConnectionString; }
        }

        public static void Exec(string sql)
        {
            using (var connection = new SqlConnection(ConnectionString))
            using (var command = new SqlCommand(sql, connection))
            {
                connection.Open();
                command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// ExecuteScalar gives the first column of the first row.
        /// </summary>
        public static object Scalar(string sql)
        {
            using (var connection = new SqlConnection(ConnectionString))
            using (var command = new SqlCommand(sql, connection))
            {
                connection.Open();
                return command.ExecuteScalar();
            }
        }

        /// <summary>The first row of a query, by column name.</summary>
        public static Dictionary<string, object> Row(string sql)
        {
            using (var connection = new SqlConnection(ConnectionString))
            using (var command = new SqlCommand(sql, connection))
            {
                connection.Open();
                using (var reader = command.ExecuteReader())
                {
                    // With no row, the test fails and the message shows the query.
                    Assert.True(reader.Read(), "no row: " + sql);
                    var row = new Dictionary<string, object>();
                    for (int i = 0; i < reader.FieldCount; i++)
                        row[reader.GetName(i)] = reader.GetValue(i);
                    return row;
                }
            }
        }

        /// <summary>Runs the action with the table dropped, as when the database fails, then makes the table again
        /// from the schema.</summary>
        public static void WithoutTable(string table, Action action)
        {
            // With the table gone, any statement that uses it fails with a SqlException, much like
            // a failing database.
            Exec("DROP TABLE dbo." + table);
            // The table is recreated in finally so later tests find it even if the action throws;
            // the lazy regex takes the table's block up to the first line that is just ")".
            try { action(); }
            finally { Exec(Regex.Match(File.ReadAllText(ServiceFixture.Schema), @"CREATE TABLE dbo\." + table + @" \(.*?\n\)", RegexOptions.Singleline).Value); }
        }

        /// <summary>Runs an INSERT and gives back the new row's identity.</summary>
        public static int Insert(string sql)
        {
            // SCOPE_IDENTITY runs in the same batch, so it reads this insert's identity, and
            // Convert turns its decimal result into an int.
            return Convert.ToInt32(Scalar(sql + " SELECT SCOPE_IDENTITY()"));
        }
    }
}
