/*
 * Reads one page of a table using ROW_NUMBER paging; callers set the public fields before calling
 * getrows. getrows first counts the matching rows into TotalRow, then takes the page number from
 * the request's "page" value and clamps it into range. It then queries only that window of rows.
 * Afterwards Page holds the clamped value, ready for paging output. The instance owns one open
 * connection, released by Dispose.
 */
using System;
using System.Data;
using Base.Conn;
using Base.Fun;

namespace Base.Page
{
    /// <summary>
    /// 分页读取
    /// </summary>
    public class Dividepage : IDisposable
    {
        private Database Sql = new Database();
        /// <summary>
        /// 每页记录数
        /// </summary>
        public int PageSize = 15;
        /// <summary>
        /// 表名、排序、索引字段、读取字段、条件
        /// </summary>
        public string TableName = "", OrderBy = "", Index = "", Field = "", Filter = "";
        /// <summary>
        /// 当前页、总记录数
        /// </summary>
        public int Page = 1, TotalRow = 0;
        /// <summary>
        /// 读取当前页
        /// </summary>
        public DataTable getrows()
        {
            string where = Filter.Length > 0 ? " WHERE " + Filter : "";
            TotalRow = int.Parse(Sql.GetValue("SELECT COUNT(" + Index + ") FROM " + TableName + where).ToString());
            // Ceiling division: for example, 31 rows with PageSize 15 gives (31+14)/15 = 3 pages,
            // and 0 rows gives 0 pages.
            int totalPage = (TotalRow + PageSize - 1) / PageSize;
            // A missing or non-numeric page value becomes 0 through IsZero.
            Page = int.Parse(fun.IsZero(Fetch.getpost("page")));
            if (Page > totalPage)
                Page = totalPage;
            // This check comes after the upper clamp, so with 0 total pages Page still ends at 1.
            if (Page < 1)
                Page = 1;
            // OrderBy must hold the whole ORDER BY clause because it is placed inside OVER(). For
            // example, page 2 with PageSize 15 selects RowNum 16 to 30.
            return Sql.GetData("SELECT " + Field + " FROM (SELECT " + Field + ",ROW_NUMBER() OVER (" + OrderBy + ") AS [RowNum] FROM " + TableName + where + ") AS [T] WHERE [RowNum] > " + ((Page - 1) * PageSize) + " AND [RowNum] <= " + (Page * PageSize) + " ORDER BY [RowNum]");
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
