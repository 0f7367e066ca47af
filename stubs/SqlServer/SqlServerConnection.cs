// Stand-in for SQL Server, which these machines lack: a SQLite connection whose commands take T-SQL.
using Microsoft.Data.Sqlite;

namespace Stubs
{
    /// <summary>
    /// SQL Server替身的连接
    /// </summary>
    public class SqlServerConnection : SqliteConnection
    {
        /// <summary>
        /// 创建接受T-SQL的命令
        /// </summary>
        public override SqliteCommand CreateCommand()
        {
            SqlServerCommand cmd = new SqlServerCommand();
            cmd.Connection = this;
            return cmd;
        }
    }
}
