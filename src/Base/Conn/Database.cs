/*
 * Opens one connection per instance from the "SqlLink" connection string and runs SQL over it
 * until Dispose is called. The ADO.NET provider is chosen from that entry's provider name. Every
 * query method builds its command through Command, so they all share that one open connection.
 * GetNewID depends on this, because the identity it reads belongs to the same connection as the
 * insert before it. Callers build parameters with CreateParameter so they match the provider, and
 * wrap the instance in using so the connection is closed.
 */
using System;
using System.Configuration;
using System.Data;
using System.Data.Common;
using Base.DataBase;

namespace Base.Conn
{
    /// <summary>
    /// 数据库操作类，打开SqlLink连接
    /// </summary>
    public class Database : IDisposable
    {
        /// <summary>
        /// The provider factory is kept so CreateParameter makes parameters of the same provider
        /// type as the connection.
        /// </summary>
        private DbProviderFactory factory;
        private DbConnection conn;
        /// <summary>
        /// 打开SqlLink连接
        /// </summary>
        public Database()
        {
            // If the configuration has no "SqlLink" entry, link is null and the next line throws.
            ConnectionStringSettings link = ConfigurationManager.ConnectionStrings["SqlLink"];
            factory = DbProviderFactories.GetFactory(link.ProviderName);
            conn = factory.CreateConnection();
            conn.ConnectionString = link.ConnectionString;
            // The connection is opened here, so each instance holds an open connection from
            // construction until Dispose.
            conn.Open();
        }
        /// <summary>
        /// 创建参数
        /// </summary>
        public DbParameter CreateParameter(string Name, object Value, DbType Type)
        {
            DbParameter parm = factory.CreateParameter();
            parm.ParameterName = Name;
            parm.Value = Value;
            parm.DbType = Type;
            return parm;
        }
        /// <summary>
        /// 创建命令
        /// </summary>
        private DbCommand Command(string Sql, DbParameter[] Parms)
        {
            DbCommand cmd = conn.CreateCommand();
            cmd.CommandText = Sql;
            // A call with no parameters passes an empty params array, which adds nothing.
            cmd.Parameters.AddRange(Parms);
            return cmd;
        }
        /// <summary>
        /// 执行插入并返回新ID
        /// </summary>
        public object GetNewID(string Sql, params DbParameter[] Parms)
        {
            ExeSql(Sql, Parms);
            // This runs on the same connection right after the insert, so @@IDENTITY reports the
            // identity generated on this connection.
            return GetValue("SELECT @@IDENTITY");
        }
        /// <summary>
        /// 执行SQL，返回影响行数
        /// </summary>
        public int ExeSql(string Sql, params DbParameter[] Parms)
        {
            return Command(Sql, Parms).ExecuteNonQuery();
        }
        /// <summary>
        /// 读取第一行第一列，没有时为空
        /// </summary>
        public object GetValue(string Sql, params DbParameter[] Parms)
        {
            object value = Command(Sql, Parms).ExecuteScalar();
            // No row (null) becomes an empty string; a DBNull value is returned as is, and its
            // ToString is also "", so callers calling ToString see "" in both cases.
            return value == null ? "" : value;
        }
        /// <summary>
        /// 读取数据表
        /// </summary>
        public DataTable GetData(string Sql, params DbParameter[] Parms)
        {
            DataTable dt = new DataTable();
            using (DbDataReader reader = Command(Sql, Parms).ExecuteReader())
            {
                for (int i = 0; i < reader.FieldCount; i++)
                {
                    // Every column is typed object, so values keep whatever types the provider
                    // returns.
                    dt.Columns.Add(reader.GetName(i), typeof(object));
                }
                while (reader.Read())
                {
                    object[] row = new object[reader.FieldCount];
                    // GetValues fills the array in column order, with DBNull for database nulls.
                    reader.GetValues(row);
                    dt.Rows.Add(row);
                }
            }
            return dt;
        }
        /// <summary>
        /// 执行SQL，返回影响行数
        /// </summary>
        public int GetRowCount(string Sql)
        {
            // This goes through ExeSql with no parameters, so the result is what ExecuteNonQuery
            // reports.
            return ExeSql(Sql);
        }
        /// <summary>
        /// 当前数据库类型
        /// </summary>
        public Difference.DataBaseType GetSQL()
        {
            // An empty name makes GetDataBaseType read the "SqlLink" entry, the same one the
            // constructor uses.
            return Difference.GetDataBaseType("");
        }
        /// <summary>
        /// 关闭连接
        /// </summary>
        public void Dispose()
        {
            // Disposing the connection closes it; commands made by Command are not disposed
            // separately.
            conn.Dispose();
        }
    }
}
