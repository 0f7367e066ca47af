/*
 * Reads a configured connection's provider name and maps it to a database kind, so callers can
 * adapt SQL to the engine. It also derives the N prefix used for Unicode string literals. Both
 * methods read ConfigurationManager on every call.
 */
using System.Configuration;

namespace Base.DataBase
{
    /// <summary>
    /// 数据库类型差异
    /// </summary>
    public class Difference
    {
        /// <summary>
        /// 数据库类型
        /// </summary>
        public enum DataBaseType { SqlServer, Access, Oracle, SqLite, MySql }
        /// <summary>
        /// 读取连接的数据库类型，空为SqlLink
        /// </summary>
        public static DataBaseType GetDataBaseType(string SqlLink)
        {
            // An empty name falls back to "SqlLink"; a name with no entry makes the indexer return
            // null, and reading ProviderName then throws.
            switch (ConfigurationManager.ConnectionStrings[SqlLink.Length > 0 ? SqlLink : "SqlLink"].ProviderName)
            {
                case "System.Data.OleDb": return DataBaseType.Access;
                case "System.Data.OracleClient": return DataBaseType.Oracle;
                case "System.Data.SQLite": return DataBaseType.SqLite;
                case "MySql.Data.MySqlClient": return DataBaseType.MySql;
                // Any provider not listed above is treated as SqlServer.
                default: return DataBaseType.SqlServer;
            }
        }
        /// <summary>
        /// Unicode字符串前缀，SqlServer为N
        /// </summary>
        public static string BigN(string SqlLink)
        {
            // For example, with a SqlServer connection a literal is written as N'text'; for other
            // kinds the prefix is empty.
            return GetDataBaseType(SqlLink).Equals(DataBaseType.SqlServer) ? "N" : "";
        }
    }
}
