/*
 * Opens a SQLite connection to the file at UtilityHelper.DatabaseFullPath and returns it wrapped
 * by AlnotroConnection.CreateSqliteConn; any failure is rethrown as a BusinessException that keeps
 * the original exception as its inner exception.
 */
using System;
using System.Data.SQLite;
using Dapper.Extension;
using Alnotro.Mail.Utilities;

namespace Alnotro.Mail.Services
{
    public class DbSessionHelper
    {
        public static AlnotroConnection OpenSession()
        {
            try
            {
                var connectionStringBuilder = new SQLiteConnectionStringBuilder
                {
                    DataSource = UtilityHelper.DatabaseFullPath
                };
                var conn = new SQLiteConnection(connectionStringBuilder.ToString());
                // The connection is opened before it is wrapped, so callers get a live connection;
                // nothing here closes it.
                conn.Open();
                return AlnotroConnection.CreateSqliteConn(conn);
            }
            catch (Exception ex)
            {
                throw new BusinessException("打开数据失败", ex);
            }
        }
    }
}
