/*
 * Holds one Database connection for its lifetime, drops tables by name through it, and releases
 * the connection in Dispose.
 */
using System;
using Base.Conn;

namespace Base.DataBase
{
    /// <summary>
    /// 数据表维护
    /// </summary>
    public class DataBase : IDisposable
    {
        private Database Sql = new Database();
        /// <summary>
        /// 删除数据表
        /// </summary>
        public void DeleteMdb(string Name)
        {
            // IF EXISTS turns dropping an absent table into a no-op instead of an error.
            Sql.ExeSql("DROP TABLE IF EXISTS [" + Name + "]");
        }
        /// <summary>
        /// 关闭连接
        /// </summary>
        public void Dispose()
        {
            Sql.Dispose();
        }
    }
}
