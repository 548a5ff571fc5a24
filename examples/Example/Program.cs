/*
 * Sets the database path from the first command-line argument, opens a session, runs the install
 * script on the new database and prints the names of the tables it created. It then prints the
 * current schema version, each upgrade script keyed by version, and the program file list, and
 * closes the connection. The path must be set before OpenSession is called. A failed open prints
 * the wrapper and inner messages and ends with exit code 1.
 */
using System;
using Alnotro.Mail.Services;
using Alnotro.Mail.Utilities;
using Dapper.Extension;

namespace Example
{
    /// <summary>
    /// Plays the mail client's part: creates a new database at the path given as the first
    /// argument and prints what the library holds.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            UtilityHelper.DatabaseFullPath = args[0];
            AlnotroConnection session;
            try
            {
                session = DbSessionHelper.OpenSession();
            }
            catch (BusinessException ex)
            {
                Console.WriteLine($"{ex.Message}: {ex.InnerException.Message}");
                return 1;
            }

            var script = new DbVersionScript();
            var conn = session.Connection;
            using (var cmd = conn.CreateCommand())
            {
                cmd.CommandText = script.InstallVersionScript;
                cmd.ExecuteNonQuery();
                // SQLite creates sqlite_sequence by itself for AUTOINCREMENT tables, so it is left
                // out and only the schema's own tables are listed.
                cmd.CommandText = "SELECT name FROM sqlite_master WHERE type = 'table' AND name <> 'sqlite_sequence' ORDER BY name";
                using var reader = cmd.ExecuteReader();
                Console.WriteLine("Tables:");
                while (reader.Read())
                {
                    Console.WriteLine($"  {reader.GetString(0)}");
                }
            }

            Console.WriteLine($"Current version: {script.CurrentVersion}");
            Console.WriteLine("Upgrade scripts:");
            foreach (var entry in script.GetDatabaseVersionScript())
            {
                Console.WriteLine($"  {entry.Key}: {entry.Value}");
            }
            Console.WriteLine("Program files:");
            foreach (var entry in script.ProgramFileList)
            {
                Console.WriteLine($"  {entry.Key}: {(entry.Value ? "folder" : "file")}");
            }

            conn.Close();
            return 0;
        }
    }
}
