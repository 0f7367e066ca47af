/*
 * Records one pending task by inserting its type, its path and the current local time into the
 * AutoTask table through a parameterised statement.
 */
using System;
using System.Data;
using Base.Conn;

namespace Web.UI
{
    /// <summary>
    /// 自动任务
    /// </summary>
    public class AutoTask
    {
        /// <summary>
        /// 记录一条任务
        /// </summary>
        public static void Add(string Type, string Path)
        {
            using (Database Sql = new Database())
            {
                // Type is bound as Int32, so it must be numeric text; AddTime is formatted to
                // whole seconds before it is bound as DateTime.
                Sql.ExeSql("INSERT INTO [AutoTask]([Type],[Path],[AddTime]) VALUES(@Type,@Path,@AddTime)",
                    Sql.CreateParameter("@Type", Type, DbType.Int32),
                    Sql.CreateParameter("@Path", Path, DbType.String),
                    Sql.CreateParameter("@AddTime", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), DbType.DateTime));
            }
        }
    }
}
