/*
 * Provides test helpers shared by all test classes. Settings writes the ini file the library reads
 * for its working folder, name cloaking and database provider, and runs parameterized SQL through
 * the library's own dbConnection. Catalogue inserts presentation, library, link and play-log rows
 * and expects the tables to have been emptied by Settings.Reset first. Parallel runs are disabled
 * for the assembly because every test rewrites the same ini file in the current folder and empties
 * shared tables. Exec and Query assert success, so a failed seeding statement fails the test at
 * that point.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using Imaging.SQL;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace BELVIVEL.Utility.Tests
{
    /// <summary>
    /// Writes Misario.ini where the library looks for it (the current folder under Mono), pointing
    /// the database setting at the SQL Server stand-in, and runs the tests' own SQL.
    /// </summary>
    internal static class Settings
    {
        /// <summary>
        /// A fixed folder under the temp path serves as both the Working and SYS settings and holds
        /// the .PF files.
        /// </summary>
        public static readonly string Working = Path.Combine(Path.GetTempPath(), "belvivel-utility-tests");

        public static void Write(bool cloakPatientNames = false)
        {
            Directory.CreateDirectory(Working);
            // SQLSERVER_STANDIN_PORT overrides the port when it is set.
            string port = Environment.GetEnvironmentVariable("SQLSERVER_STANDIN_PORT") ?? "33306";
            // The file name is relative, so it is written to the current directory, with CRLF line
            // endings between sections and keys.
            File.WriteAllText("Misario.ini",
                "[Environment]\r\nWorking=" + Working + "\r\nSYS=" + Working + "\r\n" +
                "[defaults]\r\nCloakPatientNames=" + (cloakPatientNames ? "1" : "0") + "\r\n" +
                "[Database]\r\nProvider=SqlServerStandIn.TSqlProviderFactory, SqlServerStandIn\r\n" +
                "ConnectionString=Server=127.0.0.1;Port=" + port + ";Database=misario;User ID=misario;Password=misario;GuidFormat=Char36;TreatTinyAsBoolean=false\r\n");
        }

        /// <summary>
        /// Settings written and the named tables emptied.
        /// </summary>
        public static void Reset(params string[] tables)
        {
            // Writing first makes sure dbConnection reads current settings before the deletes run.
            Write();
            foreach (string table in tables)
                Exec("DELETE FROM " + table);
        }

        /// <summary>
        /// Runs SQL with @p0, @p1, ... bound to the values.
        /// </summary>
        public static int Exec(string sql, params object[] values)
        {
            // A negative count from ExecuteCommand is treated as failure.
            int n = new dbConnection().ExecuteCommand(sql, Parameters(values));
            Assert.True(n >= 0, "failed: " + sql);
            return n;
        }

        /// <summary>
        /// Reads a query's result with @p0, @p1, ... bound to the values.
        /// </summary>
        public static DataTableReader Query(string sql, params object[] values)
        {
            DataTableReader reader = new dbConnection().OpenRecordset(sql, Parameters(values));
            // A null reader is treated as a failed query.
            Assert.NotNull(reader);
            return reader;
        }

        private static dbQueryParameters Parameters(object[] values)
        {
            dbQueryParameters parameters = new dbQueryParameters();
            // Binding is positional: value i binds to @p followed by i.
            for (int i = 0; i < values.Length; i++)
                parameters.Add("@p" + i, TypeOf(values[i]), values[i]);
            return parameters;
        }

        private static SqlDbType TypeOf(object value)
        {
            // Only Guid, int and DateTime get their own types; anything else, including long, bool
            // and null, is sent as NVarChar.
            if (value is Guid) return SqlDbType.UniqueIdentifier;
            if (value is int) return SqlDbType.Int;
            if (value is DateTime) return SqlDbType.DateTime;
            return SqlDbType.NVarChar;
        }
    }
}

namespace BELVIVEL.Utility.Tests
{
    /// <summary>
    /// Catalogue rows that the tests make.
    /// </summary>
    internal static class Catalogue
    {
        /// <summary>
        /// These are the tables that Reset empties for catalogue tests, deleted in this order.
        /// </summary>
        public static readonly string[] Tables =
        {
            "AquariumPresentation", "AquariumLibrary", "AquariumPresLibrary", "AquariumDiagnosis", "AquariumTreatment",
            "AquariumDiagTreatment", "AquariumDiagPresentation", "AquariumTreatPresentation", "AquariumShares",
            "AquariumPlaylists", "AquariumPlaylistItems", "ApplicationOptions", "DatabaseLog"
        };

        /// <summary>
        /// A presentation added the given number of days ago, with the named flag columns set to 1.
        /// </summary>
        public static Guid Presentation(string name, int daysAgo = 1, params string[] flags)
        {
            Guid id = Guid.NewGuid();
            string columns = "", ones = "";
            // Each flag adds a column name and a literal 1, which keeps the column and value lists
            // in step; flag names are spliced into the SQL text rather than bound.
            foreach (string flag in flags)
            {
                columns += ", " + flag;
                ones += ", 1";
            }
            // Keywords become the name plus " words", the file path is built from the name, and
            // the added date is daysAgo days back, one by default.
            Settings.Exec("INSERT INTO AquariumPresentation (presID, presDescription, presKeywords, presFileName, presDateAdded" + columns +
                ") VALUES (@p0, @p1, @p2, @p3, @p4" + ones + ")", id, name, name + " words", "C:\\media\\" + name + ".mp4", DateTime.Now.AddDays(-daysAgo));
            return id;
        }

        /// <summary>
        /// The ortho, surgery and pedo libraries, in that order.
        /// </summary>
        public static Guid[] Libraries()
        {
            // The fixed ids are returned in the same order as the names.
            Guid[] ids = { new Guid("10000000-0000-0000-0000-000000000001"), new Guid("10000000-0000-0000-0000-000000000002"), new Guid("10000000-0000-0000-0000-000000000003") };
            string[] names = { "Ortho", "Surgery", "Pedo" };
            for (int i = 0; i < 3; i++)
                Settings.Exec("INSERT INTO AquariumLibrary (libID, libName, libTooltip) VALUES (@p0, @p1, @p2)", ids[i], names[i], names[i] + " presentations");
            return ids;
        }

        public static void Link(string table, Guid a, Guid b)
        {
            // The column pair is chosen by table; any other table name, including
            // AquariumPresLibrary, gets libID and presID.
            string[] columns = table == "AquariumDiagTreatment" ? new[] { "diagID", "treatID" }
                : table == "AquariumDiagPresentation" ? new[] { "diagID", "presID" }
                : table == "AquariumTreatPresentation" ? new[] { "treatID", "presID" } : new[] { "libID", "presID" };
            Settings.Exec("INSERT INTO " + table + " (" + columns[0] + ", " + columns[1] + ") VALUES (@p0, @p1)", a, b);
        }

        public static void Played(Guid presID, int daysAgo)
        {
            // Logs one AQMoviePlayed entry for the presentation, dated daysAgo days back.
            Settings.Exec("INSERT INTO DatabaseLog (logID, logDate, logType, presID) VALUES (@p0, @p1, 'AQMoviePlayed', @p2)", Guid.NewGuid(), DateTime.Now.AddDays(-daysAgo), presID);
        }
    }
}
