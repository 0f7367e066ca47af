/*
 * Manages admin plugins. It installs or upgrades a plugin from an uploaded zip package, removes
 * it, and lists plugins, while keeping several things in step: the Plus_Management table, the
 * admin menus, the web.config of the main site and of each sub-site, the AutoPlay.aspx page and a
 * generated menu script. Each install and uninstall is driven by the plugin's Install/ReadName.xml
 * manifest, read through XmlHelper. Instance fields are the shared state: isexist() and Add() set
 * id, View() loads the row for that id, and UpdateVersion(), Del() and UnInstall() then act on it,
 * so callers set PlusID or ID first. Database errors in the row methods are written through
 * Error.WriteError and swallowed.
 */
using System;
using System.Data;
using System.Xml;
using Base.Xml;
using System.Text;
using System.Text.RegularExpressions;
using Base.Conn;
using Base.Log;
using Base.IO;
using Base.Fun;
using System.Collections.Generic;
using Base.Error;
using System.Data.Common;
using Base.DataBase;
using Base.Page;
using Base.Network;
using System.Web;
using Web.UI.Admin.WebIIS;
using Web.UI.Admin.Manager;
using Web.UI.Admin.Tem;
using Web.Model.Admin.Manager;
using Web.Model.Admin.WebIIS;

namespace Management
{
    /// <summary>
    /// 插件管理类
    /// </summary>
    public class Manage
    {
        /// <summary>
        /// 插件自增ID
        /// </summary>
        public String ID
        {
            get { return id; }
            set { id = value; }
        }
        /// <summary>
        /// 插件名称
        /// </summary>
        public String Title
        {
            get { return title; }
            set { title = value; }
        }
        /// <summary>
        /// 插件简介
        /// </summary>
        public String Content
        {
            get { return content; }
            set { content = value; }
        }
        /// <summary>
        /// 唯一ID
        /// </summary>
        public String PlusID
        {
            get { return plusid; }
            set { plusid = value; }
        }
        /// <summary>
        /// 插件名目录
        /// </summary>
        public String Path
        {
            get { return path; }
            set { path = value; }
        }
        /// <summary>
        /// 插件版本
        /// </summary>
        public String Version
        {
            get { return version; }
            set { version = value; }
        }
        /// <summary>
        /// 插件安装时间
        /// </summary>
        public String Addtime
        {
            get { return addtime; }
            set { addtime = value; }
        }
        /// <summary>
        /// 生成时是否自动生成JS文件
        /// </summary>
        public String JsAuto
        {
            get { return jsAuto; }
            set { jsAuto = value; }
        }
        /// <summary>
        /// 调用参数
        /// </summary>
        public String FieldCall
        {
            get { return fieldcall; }
            set { fieldcall = value; }
        }
        /// <summary>
        /// The backing fields start as empty strings, so the Length checks on path and PlusID work
        /// on a fresh object. jsAuto starts at "0", which keeps the plugin out of the generated
        /// menu script until the manifest sets it.
        /// </summary>
        private string id = "", title = "", content = "", plusid = "", path = "", version = "", addtime = "",jsAuto="0",fieldcall="";
        
        /// <summary>
        /// 添加
        /// </summary>
        private void Add()
        {
            // Inserts the current field values as a new Plus_Management row and stores the value
            // GetNewID returns in id. Install checks that id is numeric before it builds menus.
            // AddTime is always stored as the current time in yyyy-MM-dd HH:mm:ss form, so the
            // Addtime property is never written to the table here.
            Database Sql = new Database();
            DbParameter[] parms ={ 
                                     Sql.CreateParameter("@Title",Title,DbType.String),
                                     Sql.CreateParameter("@Content",Content,DbType.String),
                                     Sql.CreateParameter("@PlusID",PlusID,DbType.String),
                                     Sql.CreateParameter("@Path",Path,DbType.String),
                                     Sql.CreateParameter("@Version",Version,DbType.String),
                                     Sql.CreateParameter("@AddTime",DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"),DbType.DateTime),
                                     Sql.CreateParameter("@jsAuto",fun.IsZero(jsAuto),DbType.Int32),   
                                     Sql.CreateParameter("@FieldCall",FieldCall,DbType.String)          
                                 };
            string sql = "INSERT INTO [Plus_Management]([Title],[Content],[PlusID],[Path],[Version],[AddTime],[jsAuto],[FieldCall]) VALUES(@Title,@Content,@PlusID,@Path,@Version,@AddTime,@jsAuto,@FieldCall)";
            try
            {
                // The log entry is written only when the returned id is numeric. A failing insert
                // goes to Error.WriteError and leaves id as whatever GetNewID produced, or
                // unchanged if it threw.
                id = Sql.GetNewID(sql, parms).ToString();
                if (fun.pnumeric(id))
                {
                    Log.Add(1, "Plus_Management");
                }
            }
            catch (Exception ex) { Error.WriteError(ex); }
            finally { Sql.Dispose(); }
        }
        /// <summary>
        /// 修改
        /// </summary>
        private void UpdateVersion()
        {
            // Rewrites Title, Content, JsAuto, Version and FieldCall of the row whose key is in
            // id, leaving PlusID, Path and AddTime untouched. Install calls this only after
            // isexist() has placed the existing row's key into id.
            Database Sql = new Database();
            DbParameter[] parms ={ 
                                     Sql.CreateParameter("@Title",Title,DbType.String),
                                     Sql.CreateParameter("@Content",Content,DbType.String),
                                     Sql.CreateParameter("@JsAuto",fun.IsZero(jsAuto),DbType.Int32),
                                     Sql.CreateParameter("@Version",Version,DbType.String),
                                     Sql.CreateParameter("@FieldCall",FieldCall,DbType.String),
                                     Sql.CreateParameter("@ID",ID, DbType.Int32)
                                 };
            string sql = "UPDATE [Plus_Management] SET [Title] = @Title,[Content] = @Content,[JsAuto] = @JsAuto,[Version] = @Version,[FieldCall]=@FieldCall WHERE id=@ID";
            try
            { Sql.ExeSql(sql, parms); }
            catch (Exception ex) { Error.WriteError(ex); }
            finally { Sql.Dispose(); }
        }
        /// <summary>
        /// 是否为Sql版本
        /// </summary>
        public static Boolean IsSqlVersion(String Sql, String SqlLink)
        {
            // Decides whether a plugin's declared database marker fits the database that SqlLink
            // resolves to; both callers in this class pass an empty SqlLink. Markers are matched
            // by substring, so an empty marker counts as SQL Server only. Example:
            // "sqlserver,access" gives true with either a SQL Server or an Access database.
            // "access" gives true only with Access, and every other pairing gives false.
            Difference.DataBaseType dataBaseType = Difference.GetDataBaseType(SqlLink);
            Boolean isvalid = false;
            if ((string.IsNullOrEmpty(Sql) || Sql.Contains("sqlserver")) && dataBaseType.Equals(Difference.DataBaseType.SqlServer))
            {
                isvalid = true;
            }
            else
            {
                if (Sql.Contains("access") && dataBaseType.Equals(Difference.DataBaseType.Access))
                {
                    isvalid = true;
                }
            }
            return isvalid;
        }
        /// <summary>
        /// 插件列表
        /// </summary>
        /// <param name="PageSize">每页显示记录数</param>
        /// <param name="IsType">权限范围查询</param>
        public String View(int PageSize,string IsType)
        {
            // Returns a JSON string with page, total and, when there are items, rows. IsType "www"
            // pages the downloaded remote catalog, while any other value pages the local
            // Plus_Management table. A PageSize of zero or less falls back to 15.
            StringBuilder JsonString = new StringBuilder();
            if (PageSize <= 0) { PageSize = 15; }
            if (IsType.Equals("www"))
            {
                //请求UGC地址解析数据
                string XmlString = Down.DownloadContent("http://addons.example/list/");
                if (XmlString.Length > 0)
                {
                    XmlDocument xmlDoc = new XmlDocument();
                    // With XmlResolver null, the parser does not fetch external resources named in
                    // the downloaded document. Each child of root describes one plugin through its
                    // name, summary, version, sql, path and id children. If one of them is
                    // missing, SelectSingleNode returns null and reading InnerText throws out of
                    // this method.
                    xmlDoc.XmlResolver = null;
                    xmlDoc.LoadXml(XmlString);
                    XmlNodeList xmlNodeList = xmlDoc.SelectSingleNode("root").ChildNodes;
                    String title = "", content = "", path = "", version = "", sql = "", id = "";
                    // The page number comes from the "page" request value, not from a parameter.
                    int page = int.Parse(fun.IsZero(Fetch.getpost("page")));
                    int totalrow = xmlNodeList.Count;
                    int totalPage = 0;
                    // This is ceiling division. For example, 32 items at PageSize 15 give 32/15 =
                    // 2, plus 1 for the remainder, so 3 pages.
                    if (totalrow % PageSize == 0)
                    { totalPage = totalrow / PageSize; }
                    else
                    { totalPage = totalrow / PageSize + 1; }
                    // The page is clamped to 1..totalPage. With no items totalPage is 0, so page
                    // is first set to 0 and then raised to 1.
                    if (page > totalPage)
                        page = totalPage;
                    if (page < 1)
                        page = 1;
                    // pageMax is the first index shown and iMax is one past the last. For page 3
                    // of 32 items at size 15, pageMax is 30 and iMax is 45, clamped to 32. Items
                    // 30 and 31 are then emitted with ids "31" and "32".
                    int pageMax = (page - 1) * PageSize;
                    //当前最大条数
                    int iMax = page * PageSize;
                    //输出对应的JSON字符串
                    if (iMax > totalrow)
                    {
                        iMax = totalrow;
                    }
                    //构造Json字符串
                    JsonString.Append("{");
                    JsonString.Append("\"page\":" + page.ToString() + ",");
                    JsonString.Append("\"total\":" + totalrow.ToString());
                    // The rows array is written only when at least one item exists. An empty
                    // catalog yields just {"page":1,"total":0}.
                    if (totalrow > 0)
                    {
                        JsonString.Append(",\"rows\": [");

                        for (int i = pageMax; i < iMax; i++)
                        {
                            // The row id and the first cell are the 1-based position in the feed,
                            // not the plugin's own id element.
                            JsonString.Append("{\"id\":\"" + (i + 1).ToString() + "\", \"cell\":[");
                            title = xmlNodeList[i].SelectSingleNode("name").InnerText;
                            content = xmlNodeList[i].SelectSingleNode("summary").InnerText;
                            version = xmlNodeList[i].SelectSingleNode("version").InnerText;
                            sql = xmlNodeList[i].SelectSingleNode("sql").InnerText;
                            path = xmlNodeList[i].SelectSingleNode("path").InnerText;
                            id = xmlNodeList[i].SelectSingleNode("id").InnerText;
                            JsonString.Append("\"" + (i + 1).ToString() + "\",");
                            // Every text cell passes through JScript.htmltojavascriptNoD before it
                            // is placed between double quotes.
                            JsonString.Append("\"" + JScript.htmltojavascriptNoD(title) + "\",");
                            JsonString.Append("\"" + JScript.htmltojavascriptNoD(content) + "\",");
                            JsonString.Append("\"" + JScript.htmltojavascriptNoD(version) + "\",");
                            JsonString.Append("\"" + JScript.htmltojavascriptNoD(sql) + "\",");
                            // The last cell is an install token only for plugins whose sql marker
                            // fits the current database. The token joins the feed id, path,
                            // version and the URL-encoded marker with commas. Plugins that do not
                            // fit get an empty string.
                            if (IsSqlVersion(sql, ""))
                            {
                                JsonString.Append("\"" + JScript.htmltojavascriptNoD(id + "," + path + "," + version + "," + HttpUtility.UrlEncode(sql)) + "\"");
                            }
                            else
                            {
                                JsonString.Append("\"\"");
                            }

                            // A comma follows every row except the last one on the page, which
                            // keeps the array valid.
                            JsonString.Append("]}" + ((i + 1) < iMax ? "," : ""));
                        }
                        JsonString.Append("]");
                    }
                    JsonString.Append("}");
                    //清除缓存
                    xmlNodeList = null;
                    xmlDoc = null;
                }
            }
            else
            {
                // In the local branch, Dividepage builds the paged query from these table, order,
                // key and field settings, newest id first. getrows() returns the rows and supplies
                // the Page and TotalRow passed to DataTable2Json.
                DataTable dt = new DataTable();
                Dividepage dp = new Dividepage();
                try
                {
                    dp.PageSize = PageSize;
                    dp.TableName = "[Plus_Management]";
                    dp.OrderBy = "order by [id] desc";
                    dp.Index = "[id]";
                    dp.Field = "[Id],[Title],[Content],[Version],[AddTime]";
                    // Here title is the instance field, because the local title of the remote
                    // branch is out of scope. The keyword filter therefore applies only when the
                    // caller set Title beforehand. Single quotes are doubled before the keyword
                    // goes into the two LIKE patterns.
                    if (title.Length > 0)
                    {
                        string keyword = title.Replace("'", "''");
                        dp.Filter += "[Content] Like " + Difference.BigN("") + "'%" + keyword + "%' or [Title] Like " + Difference.BigN("") + "'%" + keyword + "%'";
                    }
                    dt = dp.getrows();
                    JsonString.Append(Json.DataTable2Json(dp.Page, dp.TotalRow, dt));
                }
                catch (Exception ex) { Error.WriteError(ex); }
                finally { dt.Dispose(); dp.Dispose(); }
            }
            return JsonString.ToString();
        }
        /// <summary>
        /// 读根据数据库生成脚本实现自动非JS菜单
        /// </summary>
        public static void CreateJs()
        {
            // Rebuilds Js/Plus.js under the management directory from every plugin flagged
            // jsauto=1. The script resets Menu_Plus and pushes one [Path, Title] pair per plugin,
            // newest first. For two plugins it reads
            // Menu_Plus=[];Menu_Plus.push(["b","B"]);Menu_Plus.push(["a","A"]);. Install and
            // UnInstall call this last so that the file matches the table.
            StringBuilder js=new StringBuilder();
            Database Sql = new Database();
            DataTable dt = Sql.GetData("SELECT [Title],[Path] FROM [Plus_Management] Where [jsauto]=1 order by [id] desc");
            js.Append("Menu_Plus=[];");
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                js.Append("Menu_Plus.push([\"" + dt.Rows[i][1].ToString() + "\", \"" + dt.Rows[i][0].ToString() + "\"]);");
            }
            dt.Dispose();
            Sql.Dispose();
            File.createfile(js.ToString(), Base.Fun.Management.RealManagementDirectory() + "Js/Plus.js");
            // After the file is written, its relative path is handed to Web.UI.AutoTask.Add
            // together with "1".
            Web.UI.AutoTask.Add("1", "Js/Plus.js");
        }
        /// <summary>
        /// 查询插件是否存在
        /// </summary>
        public Boolean isexist()
        {
            // Looks the plugin up by PlusID and, as a side effect, overwrites id with the ID
            // found. Install relies on this so that View() and UpdateVersion() then act on the
            // existing row. An empty PlusID returns false without running a query and leaves id as
            // it was.
            Boolean isvalid = false;
            Database Sql = new Database();
            try
            {
                if (PlusID.Length > 0)
                {
                    id = Sql.GetValue("Select [ID] From [Plus_Management] Where [PlusID]=@PlusID", Sql.CreateParameter("@PlusID", PlusID, DbType.String)).ToString();
                    // A match counts only when the returned ID is numeric. A query error is logged
                    // and the method returns false.
                    if (fun.pnumeric(id))
                    {
                        isvalid = true;
                    }
                }
                else
                {
                    isvalid = false;
                }

            }
            catch (Exception ex) { Error.WriteError(ex); }
            finally { Sql.Dispose(); }
            return isvalid;
        }
        /// <summary>
        /// 插件查询
        /// </summary>
        public Boolean View()
        {
            // Loads Title, Content, Path, Version, AddTime, PlusID and FieldCall of the row whose
            // key is in id, and returns whether a row was found. JsAuto is not read, so that field
            // keeps whatever value it already held.
            Boolean isvalid = false;
            Database Sql = new Database();
            DataTable dt = new DataTable();
            try
            {
                dt = Sql.GetData("SELECT [Title],[Content],[Path],[Version],[AddTime],[PlusID],[FieldCall] FROM [Plus_Management] Where [ID]=" + fun.IsZero(id));
                if (dt.Rows.Count > 0)
                {
                    // Columns are read by position, so these indexes must follow the order of the
                    // SELECT list above.
                    title = dt.Rows[0][0].ToString();
                    content = dt.Rows[0][1].ToString();
                    path = dt.Rows[0][2].ToString();
                    version = dt.Rows[0][3].ToString();
                    addtime = dt.Rows[0][4].ToString();
                    plusid = dt.Rows[0][5].ToString();
                    fieldcall = dt.Rows[0][6].ToString();
                    isvalid = true;
                }
            }
            catch (Exception ex) { Error.WriteError(ex); }
            finally { dt.Dispose(); Sql.Dispose(); }
            return isvalid;
        }
        /// <summary>
        /// 移除Aspx页面自动插件
        /// </summary>
        static public string RemoveAutoPlay(string Content,string PlusName)
        {
            // Removes every block between <!--StartName--> and <!--EndName--> for this plugin,
            // ignoring case. The lazy [\s\S]*? stops at the nearest End marker, so two blocks for
            // one plugin are removed separately and the text between them is kept. PlusName is
            // placed into the pattern as given.
            Regex reg = new Regex(@"<!--Start" + PlusName + "-->([\\s\\S]*?)<!--End" + PlusName + "-->", RegexOptions.Multiline | RegexOptions.IgnoreCase);
            Content = reg.Replace(Content, "");
            reg = null;
            return Content;
        }
        /// <summary>
        /// 加入Aspx页面自动插件
        /// </summary>
        static public string AddAutoPlay(string Content, string PlusName,string Url)
        {
            // Appends one marker-wrapped block that transfers the request to Url, in exactly the
            // form RemoveAutoPlay matches. Install removes the plugin's old blocks before adding
            // new ones, so a reinstall does not leave duplicates.
            Content += "\r\n<!--Start" + PlusName + "-->\r\n";
            Content += "<%Server.Transfer(\"" + Url + "\");%>\r\n";
            Content += "<!--End" + PlusName + "-->";
            return Content;
        }
        /// <summary>
        /// 卸载
        /// </summary>
        public Boolean UnInstall()
        {
            // Reverses an install for the row in id. View() must find the row and supply a
            // non-empty path; otherwise nothing is touched and false is returned.
            Boolean isvalid = false;
            if (View())
            {
                if (path.Length > 0)
                {
                    Web.UI.Admin.Manager.MenuClass menuclass = new Web.UI.Admin.Manager.MenuClass();
                    // Deletes the admin menu entries registered under the plugin's directory name.
                    menuclass.PathDel(path);
                    //加载子站点
                    List<Web.Model.Admin.WebIIS.DoMain> DoMains = Web.UI.Admin.WebIIS.DoMain.ViewDataTable();
                    string DirectoryName = Base.Fun.Management.RealManagementDirectory();
                    string PlusDirectory = DirectoryName + "Plus/";
                    // The manifest is read from the plugin folder before that folder is deleted
                    // further down, so this order must stay.
                    XmlHelper xmlDoc = new XmlHelper(PlusDirectory + path + "/Install/" + "ReadName.xml", "");
                    string MdbName = xmlDoc.GetValue("mdbname");
                    string Dll = xmlDoc.GetValue("dll");
                    int webconfiglength = xmlDoc.GetNodeLength("webconfig");
                    string RealDirectory = Base.Fun.Management.RealDirectory();
                    #region 修改Web.Config文件                                    
                    // Only webconfig/list entries marked isdel="1" are removed. Each removal uses
                    // the entry's wz and name attributes plus a one-item dictionary built from its
                    // first con child. The same removal runs on the main web.config and then on
                    // every sub-site's web.config.
                    if (webconfiglength > 0)
                    {
                        Config config = new Config(RealDirectory + "web.config");
                        Dictionary<string, string> dic = new Dictionary<string, string>();
                        for (int j = 0; j < webconfiglength; j++)
                        {
                            dic.Clear();
                            if (xmlDoc.GetNodeLength("webconfig/list[" + (j + 1) + "]") > 0)
                            {
                                if (xmlDoc.GetAttributeValue("webconfig/list", j, "isdel").Equals("1"))
                                {
                                    dic.Add(xmlDoc.GetAttributeValue("webconfig/list", j, "con", 0, "name"), xmlDoc.GetValue("webconfig/list", j, "con", 0));
                                    config.removeElement(xmlDoc.GetAttributeValue("webconfig/list", j, "wz"), xmlDoc.GetAttributeValue("webconfig/list", j, "name"), dic);
                                }
                            }
                        }
                        dic.Clear();
                        config.saveConfigDoc();
                        // Sub-site paths come from DoMain.ViewDataTable() and are joined to the
                        // site root.
                        foreach (Web.Model.Admin.WebIIS.DoMain dm in DoMains)
                        {
                            //循环修改子站点
                            config = new Config(RealDirectory + dm.Path + "/web.config");
                            for (int j = 0; j < webconfiglength; j++)
                            {
                                dic.Clear();
                                if (xmlDoc.GetNodeLength("webconfig/list[" + (j + 1) + "]") > 0)
                                {
                                    if (xmlDoc.GetAttributeValue("webconfig/list", j, "isdel").Equals("1"))
                                    {
                                        dic.Add(xmlDoc.GetAttributeValue("webconfig/list", j, "con", 0, "name"), xmlDoc.GetValue("webconfig/list", j, "con", 0));
                                        config.removeElement(xmlDoc.GetAttributeValue("webconfig/list", j, "wz"), xmlDoc.GetAttributeValue("webconfig/list", j, "name"), dic);
                                    }
                                }
                            }
                            dic.Clear();
                            config.saveConfigDoc();
                        }
                    }
                    #endregion
                    #region 修改Aspx页面
                    int autoPlaylength = xmlDoc.GetNodeLength("autoplay");
                    if (autoPlaylength > 0)
                    {
                        // Strips this plugin's marker blocks from AdminFun/AutoPlay.aspx, keyed by
                        // the plusid that View() loaded.
                        string aspx = File.ReadFile(DirectoryName + "AdminFun/AutoPlay.aspx");
                        aspx = RemoveAutoPlay(aspx, this.plusid);
                        File.createfile(aspx, DirectoryName + "AdminFun/AutoPlay.aspx");
                    }
                    #endregion
                    // The manifest can be disposed here because mdbname and dll were already read
                    // into locals.
                    xmlDoc.Dispose();
                    #region 移除MDB文件
                    // mdbname is a comma list. Splitting an empty string yields one empty element,
                    // so the Trim length check below is what skips it. For "news, tags", both
                    // trimmed names are passed to DeleteMdb and to Mdb.DelTableName.
                    string[] MdbNames = MdbName.Split(',');
                    if (MdbNames.Length > 0)
                    {
                        Base.DataBase.DataBase mdb = new Base.DataBase.DataBase();
                        for (int d = 0; d < MdbNames.Length; d++)
                        {
                            if (MdbNames[d].Trim().Length > 0)
                            {
                                mdb.DeleteMdb(MdbNames[d].Trim());
                                Mdb mdbc = new Mdb();
                                mdbc.DelTableName(MdbNames[d].Trim());
                            }
                        }
                        mdb.Dispose();
                    }
                    #endregion
                    #region 移除DLL文件
                    // Each listed DLL is deleted from the site Dll folder. It is also deleted from
                    // the management Dll folder when GetDirectory() is "/", and from every
                    // sub-site's Dll folder. These are the places Install copies it to.
                    if (Dll.Length > 0)
                    {
                        string[] dlls = Dll.Split(',');
                        if (dlls.Length > 0)
                        {
                            for (int d = 0; d < dlls.Length; d++)
                            {
                                File.DelFile(RealDirectory + "Dll/" + dlls[d]);
                                if (Base.Fun.Management.GetDirectory().Equals("/"))
                                {
                                    File.DelFile(DirectoryName + "Dll/" + dlls[d]);
                                }
                                foreach (Web.Model.Admin.WebIIS.DoMain dm in DoMains)
                                {
                                    //循环修改子站点删除DLL
                                    File.DelFile(RealDirectory + dm.Path + "/Dll/" + dlls[d]);
                                }
                            }
                        }
                    }
                    #endregion
                    //移除目录
                    Dir.DelDir(PlusDirectory + path);
                    // Both the management Plus folder and the site-root Plus folder of the plugin
                    // are deleted. The row is removed next, and CreateJs() then rewrites the menu
                    // script without the plugin.
                    Dir.DelDir(RealDirectory + "Plus/" + path);
                    //移除数据表记录
                    Del();
                    CreateJs();
                    isvalid = true;
                }
            }
            return isvalid;
        }
        /// <summary>
        /// 删除单条记录
        /// </summary>
        public void Del()
        {
            // Deletes the row whose key is in id. The log entry is written only when a row was
            // actually removed, and errors are only logged.
            Database Sql = new Database();
            try
            {
                int num = Sql.GetRowCount("DELETE FROM [Plus_Management] WHERE [ID]=" + fun.IsZero(id));
                if (num > 0) { Log.Add(3, "Plus_Management"); }
            }
            catch (Exception ex) { Error.WriteError(ex); }
            finally { Sql.Dispose(); }
        }
        /// <summary>
        /// 读取插件调用参数
        /// </summary>
        /// <param name="PlusID">插件ID</param>
        static public string ReadFieldCallList(string PlusID)
        {
            // Builds HTML option tags for plugins whose FieldCall is not empty, newest first. The
            // argument is compared with each row's ID column, not its PlusID. For example, passing
            // "7" marks the option for ID 7 as selected.
            StringBuilder li = new StringBuilder();
            Database sql = new Database();
            DataTable newTable = sql.GetData("Select [ID],[Title] From [Plus_Management] Where [FieldCall]<>'' order by [id] desc");
            foreach (DataRow reader in newTable.Rows)
            {
                li.Append("<option value='" + reader["id"].ToString() + "'" + (PlusID.Equals(reader["ID"].ToString()) ? " Selected='selected'" : "") + ">" + reader["Title"] + "</option>");
            }
            newTable.Dispose();
            sql.Dispose();
            return li.ToString();
        }
        /// <summary>
        /// 读的插件Js调用读取文件
        /// </summary>
        static public string ReadJavascript(string Path, string NameList, string NamePass)
        {
            // Builds a call descriptor from the manifest's isautojs/return URL and name. When the
            // return value is empty, the descriptor is skipped and only the encoded empty string
            // is returned.
            string DirectoryName = Base.Fun.Management.RealManagementDirectory();
            string PlusDirectory = DirectoryName + "Plus/";
            XmlHelper xmlDoc = new XmlHelper(PlusDirectory + Path + "/Install/" + "ReadName.xml", "");
            string result = xmlDoc.GetValue("isautojs/return");
            string name = xmlDoc.GetValue("name");
            xmlDoc.Dispose();
            if (result.Length > 0)
            {
                result = "<velbevio type=\"Plus\" name=\"" + name + "\" plusname=\"" + Path + "\">\r\n <item value=\"url\">" + HttpUtility.UrlEncode(result) + "</item>";
                // Each name in NameList becomes an item whose text is the URL-encoded request
                // value of that name, with spaces as %20. Both lists are wrapped in commas before
                // the membership test. So with NameList "a,b" and NamePass "b", only b gets
                // pass="true", because ",b," must match a whole name.
                string[] list = NameList.Split(',');
                string content = "";
                for (int i = 0; i < list.Length; i++)
                {
                    content = Fetch.getpost(list[i]);
                    content = HttpUtility.UrlEncode(content).Replace("+", "%20");
                    result += "\r\n <item value=\"" + list[i] + "\"" + (("," + NamePass + ",").Contains("," + list[i] + ",") ? " pass=\"true\"" : "") + ">" + content + "</item>";
                }
                result += "</velbevio>";
            }
            // The whole descriptor is URL-encoded once more in UTF-8, with + turned into %20. Item
            // text already encoded above therefore ends up encoded twice.
            return HttpUtility.UrlEncode(result, System.Text.Encoding.UTF8).Replace("+", "%20");
        }
        /// <summary>
        /// 安装或升级插件
        /// </summary>
        /// <param name="PlusFile">插件包路径</param>
        /// <param name="ErrorMessage">安装失败的信息</param>
        public Boolean Install(string PlusFile, ref string ErrorMessage)
        {
            // When PlusFile is set, this installs from the uploaded zip. When PlusFile is empty
            // and path is already set, it re-runs the install steps for a plugin folder that is
            // already in place. ErrorMessage is set only for a database mismatch; other failures
            // just return false.
            string DirectoryName = Base.Fun.Management.RealDirectory();
            string ManagementDirectoryName = Base.Fun.Management.RealManagementDirectory();
            // Each call unzips into a freshly named TemPlate/Plus_ folder built from a random
            // suffix.
            string plusdir = "Plus_" + fun.GetGuidRandom(5, "1");
            Boolean isvalid = true;
            if (PlusFile.Length > 0)//安装的文件不为空，解压主文件
            {
                ZipClass zip = new ZipClass();
                Dir.CheckDir(DirectoryName + "TemPlate/" + plusdir);
                isvalid = zip.UnZipFile(DirectoryName + PlusFile.TrimStart('/'), DirectoryName + "TemPlate/" + plusdir);
                // The uploaded package is deleted right after extraction, whether or not
                // extraction succeeded.
                File.DelFile(DirectoryName + PlusFile.TrimStart('/'));
                if (isvalid)
                {
                    List<string> dirname = new List<string>();
                    // When no path was set, the package must hold exactly one folder under
                    // Admin/Plus, and that folder's name becomes the plugin path. With zero or
                    // several folders, path stays empty, nothing is installed, and the method
                    // still returns true.
                    if (path.Length == 0)//读取目录，如果path为空
                    {
                        dirname = Dir.ReadDir(DirectoryName + "TemPlate/" + plusdir + "/Admin/Plus/");
                        if (dirname.Count == 1)//如果只有一个目录的情况下 以文件目录名为插件目录名
                        {
                            path = dirname[0];
                        }
                    }
                    if (path.Length > 0)
                    {
                        //开始读取插件信息XML
                        XmlHelper xmlDoc = new XmlHelper(DirectoryName + "TemPlate/" + plusdir + "/Admin/Plus/" + path + "/Install/" + "ReadName.xml", "");
                        string sql = xmlDoc.GetValue("sql");//读取数据库版本类型
                        // Files are copied out only when the manifest's sql marker fits the
                        // current database. The package's admin folder goes into the management
                        // directory, and every other top-level folder goes into the site root
                        // under the same name.
                        if (IsSqlVersion(sql, ""))
                        {
                            #region 移动临时文件到数据目录
                            dirname = Dir.ReadDir(DirectoryName + "TemPlate/" + plusdir);
                            for (int i = 0; i < dirname.Count; i++)
                            {
                                if (dirname[i].Equals("admin"))
                                {
                                    Dir.CopyDir(DirectoryName + "TemPlate/" + plusdir + "/Admin/", ManagementDirectoryName);
                                }
                                else
                                {
                                    Dir.CopyDir(DirectoryName + "TemPlate/" + plusdir + "/" + dirname[i], DirectoryName + dirname[i]);
                                }
                            }
                            dirname.Clear();
                            #endregion
                        }
                        else
                        {
                            ErrorMessage = "错误：插件支持的数据库版本与当前不符。";
                            isvalid = false;
                        }
                    }
                }
                // The temporary folder is deleted on every path through the unzip branch.
                Dir.DelDir(DirectoryName + "TemPlate/" + plusdir);
            }
            // From here on, the installed copy under the management Plus folder is the source, not
            // the temporary folder.
            if (path.Length > 0 && isvalid)
            {
                //开始安装该插件
                string plusdirectory = ManagementDirectoryName + "Plus/";
                XmlHelper xmlDoc = new XmlHelper(plusdirectory + path + "/Install/" + "ReadName.xml", "");
                // The fields are filled from the manifest first so that isexist() can search by
                // the manifest's plusid.
                this.title = xmlDoc.GetValue("name");
                this.content = xmlDoc.GetValue("content");
                this.version = xmlDoc.GetValue("version");
                this.plusid = xmlDoc.GetValue("plusid");
                this.fieldcall = xmlDoc.GetValue("fieldcall");
                // The auto attribute of isautojs becomes jsAuto, which decides whether CreateJs()
                // includes the plugin.
                this.jsAuto =fun.IsZero( xmlDoc.GetAttributeValue("isautojs", "auto"));
                string dll = xmlDoc.GetValue("dll");
                //判断是否有该插件存在
                Boolean isexist = this.isexist();
                string oldVersion = "0";
                if (!isexist)
                {
                    //新增
                    this.Add();
                }
                else
                {
                    //修改                    
                    this.View();
                    // View() has just overwritten the fields with the stored row, so its version
                    // is kept as oldVersion and the manifest values are applied again before
                    // UpdateVersion(). Swapping these steps would save the old values back. For a
                    // fresh install, oldVersion stays "0".
                    oldVersion = version;
                    this.title = xmlDoc.GetValue("name");
                    this.content = xmlDoc.GetValue("content");
                    this.version = xmlDoc.GetValue("version");
                    this.plusid = xmlDoc.GetValue("plusid");
                    this.fieldcall = xmlDoc.GetValue("fieldcall");
                    this.jsAuto =fun.IsZero(xmlDoc.GetAttributeValue("isautojs", "auto"));
                    this.UpdateVersion();
                }
                #region 插件安装菜单
                // The menu entry sits under the fixed parent "6", carries the plugin title, and is
                // keyed by the plugin directory.
                int menulength = xmlDoc.GetNodeLength("menu");
                Web.Model.Admin.Manager.MenuClass Menu = new Web.Model.Admin.Manager.MenuClass();
                Menu.Pid = "6";
                Menu.Name = this.title;
                Menu.DirectoryName = this.path;
                Menu.Ishow = "1";
                Menu.Issys = "1";
                Web.UI.Admin.Manager.MenuClass MenuC = new Web.UI.Admin.Manager.MenuClass();
                //添加回传ID，实现连接多表插入
                if (fun.pnumeric(id) && ((isexist && MenuC.DirectoryNameIsExist(ref Menu)) || MenuC.Add(ref Menu)))
                {
                    string menupid = Menu.Id;
                    if (fun.pnumeric(menupid))
                    {
                        Web.UI.Admin.Manager.MenuFiles MenuF = new Web.UI.Admin.Manager.MenuFiles();
                        Web.Model.Admin.Manager.MenuFiles MenuFile = new Web.Model.Admin.Manager.MenuFiles();
                        MenuFile.Mcid = menupid;
                        MenuFile.Issys = "1";
                        // Each menu/list item becomes a menu file under that entry. An item is
                        // skipped when a file of the same name already exists there, so reinstalls
                        // do not duplicate it.
                        for (int j = 0; j < menulength; j++)
                        {
                            MenuFile.FileName = xmlDoc.GetAttributeValue("menu/list", j, "name");
                            MenuFile.Url = xmlDoc.GetAttributeValue("menu/list", j, "url");
                            MenuFile.Ishow =fun.IsZero( xmlDoc.GetAttributeValue("menu/list", j, "show"));
                            if (MenuF.GetFileNameCount(MenuFile.Mcid, MenuFile.FileName) == 0)
                            {
                                MenuF.Add(ref MenuFile);
                            }
                        }
                        #endregion
                        #region 插件修改Web.Config
                        // The web.config, DLL and AutoPlay steps below run only when a numeric
                        // menu id was obtained above.
                        int webconfiglength = xmlDoc.GetNodeLength("webconfig");
                        if (webconfiglength > 0)
                        {
                            Config config = new Config(DirectoryName + "web.config");
                            Dictionary<string, string> dic = new Dictionary<string, string>();
                            string keyname = "", keyvalue = "";
                            for (int j = 0; j < webconfiglength; j++)
                            {
                                // For entry j, every con child goes into dic, and the first con
                                // supplies keyname and keyvalue for modifyElement. A repeated con
                                // name within one entry makes Dictionary.Add throw, and this part
                                // is outside the try below.
                                int conlength = xmlDoc.GetNodeLength("webconfig/list[" + (j + 1) + "]");
                                if (conlength > 0)
                                {
                                    dic.Clear();
                                    for (int i = 0; i < conlength; i++)
                                    {
                                        if (i == 0)
                                        {
                                            keyname = xmlDoc.GetAttributeValue("webconfig/list", j, "con", i, "name");
                                            keyvalue = xmlDoc.GetValue("webconfig/list", j, "con", i);
                                        }
                                        dic.Add(xmlDoc.GetAttributeValue("webconfig/list", j, "con", i, "name"), xmlDoc.GetValue("webconfig/list", j, "con", i));
                                    }
                                    config.modifyElement(xmlDoc.GetAttributeValue("webconfig/list", j, "wz"), xmlDoc.GetAttributeValue("webconfig/list", j, "name"), keyname, keyvalue, dic);
                                }
                            }
                            dic.Clear();
                            config.saveConfigDoc();
                            //加载子站点
                            List<Web.Model.Admin.WebIIS.DoMain> DoMains = Web.UI.Admin.WebIIS.DoMain.ViewDataTable();
                            // DLLs are copied only inside this webconfig branch, so a plugin with
                            // DLLs but no webconfig entries gets none copied. They go from the
                            // site Dll folder to the management Dll folder when GetDirectory() is
                            // "/", and to each sub-site's Dll folder.
                            string[] dlls = new string[0];
                            if (dll.Length > 0)
                            {
                                dlls = dll.Split(',');
                            }
                            if (Base.Fun.Management.GetDirectory().Equals("/"))
                            {
                                //根目录
                                for (int d = 0; d < dlls.Length; d++)
                                {
                                    File.CopyFile(DirectoryName + "Dll/" + dlls[d], ManagementDirectoryName + "/Dll/" + dlls[d]);
                                }
                            }
                            foreach (Web.Model.Admin.WebIIS.DoMain dm in DoMains)
                            {
                                //循环修改子站点
                                for (int d = 0; d < dlls.Length; d++)
                                {
                                    File.CopyFile(DirectoryName + "Dll/" + dlls[d], DirectoryName + dm.Path + "/Dll/" + dlls[d]);
                                }
                                // Each sub-site web.config receives the same modifications as the
                                // main one, then is saved.
                                config = new Config(DirectoryName + "/" + dm.Path + "/web.config");
                                for (int j = 0; j < webconfiglength; j++)
                                {
                                    int conlength = xmlDoc.GetNodeLength("webconfig/list[" + (j + 1) + "]");
                                    if (conlength > 0)
                                    {
                                        dic.Clear();
                                        for (int i = 0; i < conlength; i++)
                                        {
                                            if (i == 0)
                                            {
                                                keyname = xmlDoc.GetAttributeValue("webconfig/list", j, "con", i, "name");
                                                keyvalue = xmlDoc.GetValue("webconfig/list", j, "con", i);
                                            }
                                            dic.Add(xmlDoc.GetAttributeValue("webconfig/list", j, "con", i, "name"), xmlDoc.GetValue("webconfig/list", j, "con", i));
                                        }
                                        config.modifyElement(xmlDoc.GetAttributeValue("webconfig/list", j, "wz"), xmlDoc.GetAttributeValue("webconfig/list", j, "name"), keyname, keyvalue, dic);
                                    }
                                }
                                dic.Clear();
                                config.saveConfigDoc();
                            }
                        }
                        #endregion
                        #region 插件修改Aspx页面
                        int autoPlaylength = xmlDoc.GetNodeLength("autoplay");
                        if (autoPlaylength > 0)
                        {
                            // The plugin's old blocks are removed first. Then one block per
                            // autoplay/list url, prefixed with "../", is appended, and the page is
                            // written back.
                            string aspx = RemoveAutoPlay(File.ReadFile(ManagementDirectoryName + "AdminFun/AutoPlay.aspx"), this.plusid);
                            for (int j = 0; j < autoPlaylength; j++)
                            {
                                aspx = AddAutoPlay(aspx, this.plusid,"../"+ xmlDoc.GetAttributeValue("autoplay/list", j, "url"));
                            }
                            File.createfile(aspx, ManagementDirectoryName + "AdminFun/AutoPlay.aspx");
                        }
                        #endregion
                    }
                    #region 如果是升级插件处理                                                                        
                    // Failures in the scripts below are logged and turn the result false. Rows,
                    // menus and files written earlier stay as they are.
                    try
                    {
                        string sqlread = "";
                        //获取后缀名为XML的文件
                        if (isexist)
                        {
                            // For an upgrade, each script in Install/Upgrade is named by a version
                            // and runs when oldVersion < its version <= the new version. From 1.0
                            // to 1.2 with 1.0.xml, 1.1.xml and 1.2.xml present, only 1.1 and 1.2
                            // run, in the order ReadDirFile lists them. A non-numeric oldVersion
                            // or version makes double.Parse throw into the catch.
                            double upversion = 0;
                            //拿到文件列表
                            List<string> list = Dir.ReadDirFile(plusdirectory + path + "/Install/Upgrade/", "*.xml");
                            if (list.Count > 0)//升级目录可能是XML
                            {
                                for (int i = 0; i < list.Count; i++)
                                {
                                    upversion = 0;
                                    double.TryParse(fun.Replace(list[i], ".xml", ""), out upversion);
                                    if (double.Parse(oldVersion) < upversion && double.Parse(version) >= upversion)//插件为XML
                                    {
                                        sqlread = File.ReadFile(plusdirectory + path + "/Install/Upgrade/" + list[i]);
                                        UpdateSql(sqlread, null);
                                    }
                                }

                            }
                            else//插件为Sql
                            {
                                // .sql upgrade scripts are looked for only when no .xml script
                                // exists.
                                list = Dir.ReadDirFile(plusdirectory + path + "/Install/Upgrade/", "*.sql");
                                for (int i = 0; i < list.Count; i++)
                                {
                                    upversion = 0;
                                    double.TryParse(fun.Replace(list[i], ".sql", ""), out upversion);
                                    if (double.Parse(oldVersion) < upversion && double.Parse(version) >= upversion)
                                    {
                                        sqlread = File.ReadFile(plusdirectory + path + "/Install/Upgrade/" + list[i]);
                                        UpdateSql(sqlread, null);
                                    }
                                }
                            }
                            list = Dir.ReadDirFile(plusdirectory + path + "/Install/Upgrade/", "*.aspx");
                            for (int i = 0; i < list.Count; i++)
                            {
                                // Upgrade .aspx pages run through Server.Execute with a path
                                // relative to the current request. The whole Upgrade folder is
                                // then deleted, so a later reinstall does not run them again.
                                HttpContext.Current.Server.Execute("Plus/" + path + "/Install/Upgrade/" + list[i]);
                            }
                            Dir.DelDir(plusdirectory + path + "/Install/Upgrade/");
                        }
                        else
                        {
                            #region 自动执行自带SQL                            
                            // For a fresh install, AutoSql.xml takes precedence over AutoSql.Sql,
                            // and both are deleted afterwards either way.
                            if (File.isexist(plusdirectory + path + "/Install/AutoSql.xml"))//插件为XML
                            {
                                sqlread = File.ReadFile(plusdirectory + path + "/Install/AutoSql.xml");
                                UpdateSql(sqlread, null);
                            }
                            else
                            {
                                if (File.isexist(plusdirectory + path + "/Install/AutoSql.Sql"))//插件为Sql
                                {
                                    sqlread = File.ReadFile(plusdirectory + path + "/Install/AutoSql.Sql");
                                    UpdateSql(sqlread, null);
                                }
                            }
                            File.DelFile(plusdirectory + path + "/Install/AutoSql.xml");
                            File.DelFile(plusdirectory + path + "/Install/AutoSql.Sql");
                            #endregion
                            #region 执行安装中的aspx文件
                            // Each install .aspx page is executed and then deleted.
                            List<string> list = Dir.ReadDirFile(plusdirectory + path + "/Install/", "*.aspx");
                            for (int i = 0; i < list.Count; i++)
                            {
                                HttpContext.Current.Server.Execute("Plus/" + path + "/Install/" + list[i]);
                                File.DelFile(plusdirectory + path + "/Install/" + list[i]);
                            }
                            #endregion
                            #region 替换特定表MDB
                            List<string> tableId = new List<string>();
                            string newTables = "";
                            // Tem_Mdb holds one statement per line. It is split on CR and LF, and
                            // the values returned by its insert statements fill tableId in order.
                            if (File.isexist(plusdirectory + path + "/Install/Tem_Mdb.xml"))
                            {
                                newTables = File.ReadFile(plusdirectory + path + "/Install/Tem_Mdb.xml");

                            }
                            else
                            {
                                newTables = File.ReadFile(plusdirectory + path + "/Install/Tem_Mdb.sql");
                            }
                            File.DelFile(plusdirectory + path + "/Install/Tem_Mdb.xml");
                            File.DelFile(plusdirectory + path + "/Install/Tem_Mdb.sql");
                            int istable = 0;
                            if (newTables.Length > 0)
                            {
                                tableId = UpdateSql(newTables, new char[] { '\r', '\n' });
                                istable = 1;
                            }
                            #endregion
                            #region 执行插件的附属标签建模型表
                            string SqlText = "";
                            if (File.isexist(plusdirectory + path + "/Install/Tem_Mdb_Word.xml"))
                            {
                                SqlText = File.ReadFile(plusdirectory + path + "/Install/Tem_Mdb_Word.xml");

                            }
                            else
                            {
                                SqlText = File.ReadFile(plusdirectory + path + "/Install/Tem_Mdb_Word.sql");
                            }
                            File.DelFile(plusdirectory + path + "/Install/Tem_Mdb_Word.xml");
                            File.DelFile( plusdirectory + path + "/Install/Tem_Mdb_Word.sql");
                            if (!string.IsNullOrEmpty(SqlText))
                            {
                                // Placeholders are numbered from 1. With tableId ["12","15"],
                                // "{1}" becomes 12 and "{2}" becomes 15 throughout the script.
                                for (int i = 0; i < tableId.Count; i++)
                                {
                                    SqlText = SqlText.Replace("{" + (i + 1).ToString() + "}", tableId[i]);
                                }
                                istable = 1;
                                UpdateSql(SqlText, null);
                            }
                            #endregion                                                       
                            #region 执行插件关系表
                            SqlText = "";
                            if (File.isexist(plusdirectory + path + "/Install/Tem_Mdb_Relation.xml"))
                            {
                                SqlText = File.ReadFile(plusdirectory + path + "/Install/Tem_Mdb_Relation.xml");

                            }
                            else
                            {
                                SqlText = File.ReadFile(plusdirectory + path + "/Install/Tem_Mdb_Relation.sql");
                            }
                            File.DelFile(plusdirectory + path + "/Install/Tem_Mdb_Relation.xml");
                            File.DelFile(plusdirectory + path + "/Install/Tem_Mdb_Relation.sql");
                            if (!string.IsNullOrEmpty(SqlText))
                            {
                                for (int i = 0; i < tableId.Count; i++)
                                {
                                    SqlText = SqlText.Replace("{" + (i + 1).ToString() + "}", tableId[i]);
                                }
                                istable = 1;
                                UpdateSql(SqlText, null);
                            }
                            #endregion
                            // Mdb.CreateJS() runs once if any of the three table scripts produced
                            // work.
                            if (istable.Equals(1))
                            {
                                Mdb mdb = new Mdb();
                                mdb.CreateJS();
                            }                            
                            #region 执行推荐属性表
                            SqlText = "";
                            if (File.isexist(plusdirectory + path + "/Install/Tem_Tem_StyleModule.xml"))
                            {
                                SqlText = File.ReadFile(plusdirectory + path + "/Install/Tem_Tem_StyleModule.xml");

                            }
                            else
                            {
                                SqlText = File.ReadFile(plusdirectory + path + "/Install/Tem_Tem_StyleModule.sql");
                            }
                            File.DelFile(plusdirectory + path + "/Install/Tem_Tem_StyleModule.xml");
                            File.DelFile(plusdirectory + path + "/Install/Tem_Tem_StyleModule.sql");
                            if (!string.IsNullOrEmpty(SqlText))
                            {
                                for (int i = 0; i < tableId.Count; i++)
                                {
                                    SqlText = SqlText.Replace("{" + (i + 1).ToString() + "}", tableId[i]);
                                }
                                // The style-module script is also run line by line, and each value
                                // returned by its inserts is passed to StyleModule.ViewCreate.
                                List<string> moduleId = UpdateSql(SqlText,new char[] { '\r','\n' });
                                StyleModule sm = new StyleModule();
                                foreach (string id in moduleId)
                                {
                                     sm.ViewCreate(id);

                                }                                
                            }
                            #endregion
                            #region 重新生成单个内容表单 建立静态JS
                            // Mdb.Create is then called for every value collected from Tem_Mdb.
                            for (int i = 0; i < tableId.Count; i++)
                            {
                                Mdb.Create(tableId[i]);
                            }
                            #endregion
                        }
                        // The menu script is rebuilt for both fresh installs and upgrades.
                        CreateJs();
                    }
                    catch (Exception ex)
                    {
                        Error.WriteError(ex);
                        isvalid = false;
                    }
                    #endregion
                }
                else
                {
                    // This is reached when id is not numeric or no menu entry could be found or
                    // added. No scripts run in that case, and false is returned.
                    isvalid = false;
                }
                xmlDoc.Dispose();
            }
            return isvalid;
        }
        /// <summary>
        /// 执行更新脚本
        /// </summary>
        private static List<string> UpdateSql(string Content, char[] SplitString)
        {
            // Runs a plugin script and returns the values it collects. XML content (containing
            // "<?xml ") is chosen per database: Access runs each access/sql node on its own. Other
            // databases take one node's text (oracle, sqlite, mysql, or sql for anything else) and
            // go on to the stage below. Non-XML content is used verbatim.
            List<string> list = new List<string>();
            using (Database Sql = new Database())
            {
                string SqlText = "", ifId = "";
                //判断是否为中继数据类型（兼容老插件）
                if (Content.Contains("<") && Content.Contains(">") && Content.Contains("<?xml "))
                {
                    XmlHelper xmlDoc = new XmlHelper("", Content);
                    switch (Sql.GetSQL())
                    {
                        case Difference.DataBaseType.Access:
                            int accessLong = xmlDoc.GetNodeListLength("access/sql");
                            if (accessLong > 0)
                            {
                                for (int i = 0; i < accessLong; i++)
                                {
                                    SqlText = xmlDoc.GetValue("access/sql", i);
                                    if (!string.IsNullOrEmpty(SqlText))
                                    {
                                        if (SqlText.Trim().StartsWith("insert", StringComparison.InvariantCultureIgnoreCase))
                                        {
                                            // Access inserts go through GetNewID and the returned
                                            // value is collected. SqlText is reset after each
                                            // node, so the later stage does nothing for Access.
                                            ifId = Sql.GetNewID(SqlText).ToString();                                            
                                            if (!string.IsNullOrEmpty(ifId))
                                            {
                                                list.Add(ifId);
                                            }
                                        }
                                        else
                                        {
                                            Sql.ExeSql(SqlText);
                                        }
                                    }
                                    SqlText = "";
                                }
                            }
                            break;
                        case Difference.DataBaseType.Oracle:
                            SqlText = xmlDoc.GetValue("oracle");
                            break;
                        case Difference.DataBaseType.SqLite:
                            SqlText = xmlDoc.GetValue("sqlite");
                            break;
                        case Difference.DataBaseType.MySql:
                            SqlText = xmlDoc.GetValue("mysql");
                            break;
                        default:
                            SqlText = xmlDoc.GetValue("sql");
                            break;
                    }
                    xmlDoc.Dispose();
                }
                else
                {
                    SqlText = Content;
                }
                if (!string.IsNullOrEmpty(SqlText))
                {
                    if (SplitString != null)
                    {
                        // With separators, blank pieces are dropped and each remaining piece is
                        // one statement. For example, "insert a\r\n\r\nupdate b" runs as two
                        // statements: the insert through GetValue with its value collected, and
                        // the update through ExeSql.
                        string[] sqlList = SqlText.Split(SplitString, StringSplitOptions.RemoveEmptyEntries);
                        foreach (string sql in sqlList)
                        {
                            if (sql.Trim().StartsWith("insert", StringComparison.InvariantCultureIgnoreCase))
                            {
                                ifId = Sql.GetValue(sql).ToString();
                                if (!string.IsNullOrEmpty(ifId))
                                {
                                    list.Add(ifId);
                                }
                            }
                            else
                            {
                                Sql.ExeSql(sql);
                            }
                        }
                    }
                    else
                    {
                        // Without separators, the whole text runs as one command, and the list
                        // receives GetRowCount's result as text rather than new keys. Install
                        // ignores the returned list on these calls.
                        ifId = Sql.GetRowCount(SqlText).ToString();
                        if (!string.IsNullOrEmpty(ifId))
                        {
                            list.Add(ifId);
                        }
                    }
                }
            }
            return list;
        }
    }
}
