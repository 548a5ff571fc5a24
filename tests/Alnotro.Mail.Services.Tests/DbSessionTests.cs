/*
 * Tests DbSessionHelper.OpenSession and DbVersionScript against real SQLite files. Each database
 * test points the shared static path at a fresh file through OpenNewDatabase and opens a session.
 * Execute and ReadColumn then run raw SQL on the connection. The checks cover opening the
 * configured file, wrapping a failed open in BusinessException, the full table list of the install
 * script, the current version and the 0.9 upgrade step.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.IO;
using Alnotro.Mail.Services;
using Alnotro.Mail.Utilities;
using Dapper.Extension;
using Xunit;

namespace Alnotro.Mail.Services.Tests
{
    /// <summary>
    /// Every test here sets the static UtilityHelper.DatabaseFullPath, so they stay in one class
    /// and do not run in parallel.
    /// </summary>
    public class DbSessionTests
    {
        /// <summary>
        /// Points DatabaseFullPath at a new file in a new temporary folder and opens a session on it.
        /// </summary>
        private static AlnotroConnection OpenNewDatabase(out string path)
        {
            // Each call makes its own temporary folder, so every test starts from an empty file
            // that no other test uses.
            path = Path.Combine(Directory.CreateTempSubdirectory().FullName, "mail.db");
            UtilityHelper.DatabaseFullPath = path;
            return DbSessionHelper.OpenSession();
        }

        private static void Execute(IDbConnection conn, string sql)
        {
            using var cmd = conn.CreateCommand();
            cmd.CommandText = sql;
            cmd.ExecuteNonQuery();
        }

        private static List<string> ReadColumn(IDbConnection conn, string sql)
        {
            using var cmd = conn.CreateCommand();
            cmd.CommandText = sql;
            using var reader = cmd.ExecuteReader();
            var values = new List<string>();
            while (reader.Read())
            {
                // Only the first column is read, and it must hold text.
                values.Add(reader.GetString(0));
            }
            return values;
        }

        [Fact]
        public void OpenSession_OpensTheConfiguredFile()
        {
            var session = OpenNewDatabase(out var path);
            using var conn = session.Connection;

            Assert.Equal(ConnectionState.Open, conn.State);
            // A table is created before the file check, so the check comes after a real write to
            // the database.
            Execute(conn, "CREATE TABLE T (Id INTEGER);");
            Assert.True(File.Exists(path));
            Assert.Equal(new[] { "T" }, ReadColumn(conn, "SELECT name FROM sqlite_master"));
        }

        [Fact]
        public void OpenSession_MissingFolder_ThrowsBusinessException()
        {
            // The folder with the random name is never created, so the file's parent folder is
            // missing and the open must fail.
            UtilityHelper.DatabaseFullPath = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName(), "mail.db");

            var ex = Assert.Throws<BusinessException>(() => DbSessionHelper.OpenSession());

            Assert.Equal("打开数据失败", ex.Message);
            Assert.IsType<SQLiteException>(ex.InnerException);
        }

        [Fact]
        public void InstallVersionScript_CreatesEveryTable()
        {
            using var conn = OpenNewDatabase(out _).Connection;

            Execute(conn, new DbVersionScript().InstallVersionScript);

            // The query sorts by name and leaves out sqlite_sequence, so the result must match
            // these 15 tables exactly and in this order.
            Assert.Equal(
                new[]
                {
                    "AppConfig", "CustomerContacts", "MailAttach", "MailBlacklist", "MailBody", "MailBox",
                    "MailBoxMessage", "MailContact", "MailFilterCondition", "MailFolder", "MailGroup",
                    "MailLabel", "MailMain", "MailMainFolder", "MailSignature"
                },
                ReadColumn(conn, "SELECT name FROM sqlite_master WHERE type = 'table' AND name <> 'sqlite_sequence' ORDER BY name"));
        }

        [Fact]
        public void CurrentVersion_IsTheBuildFileVersion()
        {
            Assert.Equal("1.0", new DbVersionScript().CurrentVersion);
        }

        [Fact]
        public void GetDatabaseVersionScript_UpgradesTo09AndEndsAtCurrentVersion()
        {
            var scripts = new DbVersionScript().GetDatabaseVersionScript();

            Assert.Equal(new[] { "0.9", "1.0" }, scripts.Keys);
            // The current version maps to an empty script.
            Assert.Equal(string.Empty, scripts["1.0"]);

            using var conn = OpenNewDatabase(out _).Connection;
            Execute(conn, "CREATE TABLE MailMainFolder (MailMainId VARCHAR (50) NOT NULL, MailFolderId VARCHAR (50) NOT NULL);");
            Execute(conn, scripts["0.9"]);
            Assert.Contains("LastMailFolderId", ReadColumn(conn, "SELECT name FROM pragma_table_info('MailMainFolder')"));
        }
    }
}
