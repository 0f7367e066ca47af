// Stand-in for SQL Server, which these machines lack: turns the T-SQL the project uses into SQLite's.
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;

namespace Stubs
{
    /// <summary>
    /// SQL Server替身的命令
    /// </summary>
    public class SqlServerCommand : SqliteCommand
    {
        /// <summary>
        /// 设置时把T-SQL转为SQLite语法
        /// </summary>
        public override string CommandText
        {
            get { return base.CommandText; }
            set
            {
                string sql = Regex.Replace(value ?? "", "@@IDENTITY", "last_insert_rowid()", RegexOptions.IgnoreCase);
                sql = Regex.Replace(sql, @"(?<![\w'])N'", "'");
                base.CommandText = Regex.Replace(sql, @"int\s+IDENTITY\s*\(\s*1\s*,\s*1\s*\)", "INTEGER", RegexOptions.IgnoreCase);
            }
        }
    }
}
