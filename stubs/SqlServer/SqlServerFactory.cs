// Stand-in for SQL Server, which these machines lack: the provider factory that web.config registers.
// Its Main runs a T-SQL file against a database file: SqlServer.exe <database file> <sql file>.
using System.Data.Common;
using Microsoft.Data.Sqlite;

namespace Stubs
{
    /// <summary>
    /// SQL Server替身的提供程序工厂
    /// </summary>
    public class SqlServerFactory : DbProviderFactory
    {
        /// <summary>
        /// 唯一实例
        /// </summary>
        public static readonly SqlServerFactory Instance = new SqlServerFactory();
        /// <summary>
        /// 创建连接
        /// </summary>
        public override DbConnection CreateConnection() { return new SqlServerConnection(); }
        /// <summary>
        /// 创建命令
        /// </summary>
        public override DbCommand CreateCommand() { return new SqlServerCommand(); }
        /// <summary>
        /// 创建参数
        /// </summary>
        public override DbParameter CreateParameter() { return new SqliteParameter(); }
        /// <summary>
        /// 对数据库文件执行T-SQL文件
        /// </summary>
        public static void Main(string[] args)
        {
            using (SqlServerConnection conn = new SqlServerConnection())
            {
                conn.ConnectionString = "Data Source=" + args[0];
                conn.Open();
                DbCommand cmd = conn.CreateCommand();
                cmd.CommandText = System.IO.File.ReadAllText(args[1]);
                cmd.ExecuteNonQuery();
            }
        }
    }
}
