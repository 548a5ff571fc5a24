using System.Data;

namespace Dapper.Extension
{
    /// <summary>
    /// 数据库连接的封装
    /// </summary>
    public class AlnotroConnection
    {
        private AlnotroConnection(IDbConnection conn)
        {
            Connection = conn;
        }

        /// <summary>
        /// 被封装的数据库连接
        /// </summary>
        public IDbConnection Connection { get; }

        /// <summary>
        /// 封装一个已打开的SQLite连接
        /// </summary>
        /// <param name="conn"></param>
        /// <returns></returns>
        public static AlnotroConnection CreateSqliteConn(IDbConnection conn)
        {
            return new AlnotroConnection(conn);
        }
    }
}
