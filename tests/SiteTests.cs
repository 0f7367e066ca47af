/*
 * Drives each plugin action through the running site's Admin/Plus.ashx over HTTP and checks the
 * results directly in the site's files and SQLite database. SITE_URL and SITE_DIR give the site's
 * address and folder; both are joined to relative paths by plain string concatenation, so each
 * must end with a slash. Install builds a package from the data folder under a name unique to each
 * test, so tests never share plugin records, tables or files. The static constructor runs first
 * and registers the Sub sub-site that every install also writes into.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Text;
using Microsoft.Data.Sqlite;
using Xunit;

namespace Tests
{
    /// <summary>
    /// 经由启动的站点Admin/Plus.ashx测试每项操作，每个测试安装自己命名的插件
    /// </summary>
    public class SiteTests
    {
        private static readonly string Url = Environment.GetEnvironmentVariable("SITE_URL");
        private static readonly string Site = Environment.GetEnvironmentVariable("SITE_DIR");
        /// <summary>
        /// The data folder sits three levels above the test binaries' directory; it ends with a
        /// slash so Substring(Data.Length) gives relative entry names.
        /// </summary>
        private static readonly string Data = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../data/");

        /// <summary>
        /// 建立子站点Sub及其web.config
        /// </summary>
        static SiteTests()
        {
            // Sub must exist with appSettings and connectionStrings sections before any install,
            // because installs add a version key and a connection string there.
            Directory.CreateDirectory(Site + "Sub");
            File.WriteAllText(Site + "Sub/web.config", "<configuration><appSettings /><connectionStrings /></configuration>");
            // Inserting the row makes DoMain.ViewDataTable return Sub, so installs copy the
            // plugin's dll into Sub/Dll.
            Scalar("INSERT INTO [WebIIS_DoMain]([Path]) VALUES('Sub')");
        }
        /// <summary>
        /// 请求Admin/Plus.ashx
        /// </summary>
        private static string Get(string Query)
        {
            using (WebClient client = new WebClient())
            {
                client.Encoding = Encoding.UTF8;
                // Every action is a GET with the query appended, and the raw response text is
                // returned for the tests to compare.
                return client.DownloadString(Url + "Admin/Plus.ashx?" + Query);
            }
        }
        /// <summary>
        /// 直接读数据库第一格
        /// </summary>
        private static string Scalar(string Sql)
        {
            // This opens the site's own database file, bypassing the site's Database class.
            using (SqliteConnection conn = new SqliteConnection("Data Source=" + Site + "App_Data/Site.db"))
            {
                conn.Open();
                SqliteCommand cmd = conn.CreateCommand();
                cmd.CommandText = Sql;
                // Convert.ToString turns a null scalar, when no row matches, into an empty string,
                // so Id returns "" for a missing plugin.
                return Convert.ToString(cmd.ExecuteScalar());
            }
        }
        /// <summary>
        /// 把data下的插件包以Name命名打包上传并安装
        /// </summary>
        private static string Install(string Name, string Version, string Sql = "sqlserver")
        {
            Directory.CreateDirectory(Site + "Upload");
            // A new archive is created under Upload, which is the relative path the install action
            // is given.
            using (ZipArchive zip = ZipFile.Open(Site + "Upload/" + Name + ".zip", ZipArchiveMode.Create))
            {
                foreach (string f in Directory.GetFiles(Data, "*", SearchOption.AllDirectories))
                {
                    // Every file under data becomes an entry whose relative path and contents have
                    // Demo replaced by Name; contents also get {version} and {sql} filled in.
                    using (StreamWriter writer = new StreamWriter(zip.CreateEntry(f.Substring(Data.Length).Replace("Demo", Name)).Open()))
                    {
                        // Sql defaults to sqlserver, which the site accepts;
                        // RefusesPackageForAnotherDatabase passes mysql to trigger the refusal.
                        writer.Write(File.ReadAllText(f).Replace("Demo", Name).Replace("{version}", Version).Replace("{sql}", Sql));
                    }
                }
            }
            // The site replies "1" on success, or "0" followed by a message.
            return Get("action=install&file=/Upload/" + Name + ".zip");
        }
        /// <summary>
        /// 插件记录ID
        /// </summary>
        private static string Id(string Name)
        {
            // The name is spliced into the SQL text, and the result is an empty string when no
            // record exists.
            return Scalar("SELECT [ID] FROM [Plus_Management] WHERE [PlusID]='" + Name + "'");
        }

        [Fact]
        public void ListsInstalledWithAndWithoutKeyword()
        {
            Install("PlusList", "1.0");
            // A row's cells start with the record ID, the PlusID, the description and the version;
            // rp=100 makes the page large enough to hold every plugin installed by the tests.
            Assert.Contains("\"" + Id("PlusList") + "\",\"PlusList\",\"PlusList plug-in\",\"1.0\"", Get("action=list&rp=100"));
            // A keyword that matches one plugin gives a total of 1 and puts that plugin's row
            // first.
            Assert.StartsWith("{\"page\":1,\"total\":1,\"rows\": [{\"id\":\"" + Id("PlusList") + "\"", Get("action=list&keyword=PlusList"));
            // With no match, the reply has only page and total, the same empty shape checked for
            // DataTable2Json.
            Assert.Equal("{\"page\":1,\"total\":0}", Get("action=list&keyword=Nothing"));
        }

        [Fact]
        public void ListsCataloguePagedWithBlankActionForMysqlOnly()
        {
            // type=www lists the catalogue instead of installed plugins; with rp=2, page 1 holds
            // the first two entries, and Guestbook's last cell is an encoded comma-joined value.
            Assert.Contains("\"1,Guestbook,1.2,sqlserver%2caccess\"]}", Get("action=list&type=www&rp=2"));
            // Page 2 of 3 entries holds only Shop, whose last cell is empty because it supports
            // only mysql.
            Assert.Equal("{\"page\":2,\"total\":3,\"rows\": [{\"id\":\"3\", \"cell\":[\"3\",\"Shop\",\"A small shop\",\"1.0\",\"mysql\",\"\"]}]}", Get("action=list&type=www&rp=2&page=2"));
        }

        [Fact]
        public void InstallsPackage()
        {
            Assert.Equal("1", Install("PlusInstall", "1.0"));
            // JsAuto and FieldCall come from the package's own settings, not from the test.
            Assert.Equal("1.0", Scalar("SELECT [Version] FROM [Plus_Management] WHERE [PlusID]='PlusInstall' AND [JsAuto]=1 AND [FieldCall]='title'"));
            // The plugin's menu class is created under parent 6, with a list file beneath it.
            Assert.Equal("PlusInstall list", Scalar("SELECT [FileName] FROM [Manager_MenuFiles] WHERE [Mcid]=(SELECT [ID] FROM [Manager_MenuClass] WHERE [DirectoryName]='PlusInstall' AND [Pid]=6)"));
            // The package's SQL created the plugin's table and its seed row.
            Assert.Equal("first", Scalar("SELECT [Title] FROM [PlusInstall]"));
            // The uploaded zip is removed after installing, which also lets a later install reuse
            // the same name.
            Assert.False(File.Exists(Site + "Upload/PlusInstall.zip"));
            Assert.True(File.Exists(Site + "Admin/Plus/PlusInstall/Install/ReadName.xml"));
            // The SQL script and Setup.aspx are deleted after use, while ReadName.xml is kept.
            Assert.False(File.Exists(Site + "Admin/Plus/PlusInstall/Install/AutoSql.Sql"));
            Assert.True(File.Exists(Site + "Sub/Dll/PlusInstall.dll"));
            Assert.False(File.Exists(Site + "Admin/Plus/PlusInstall/Install/Setup.aspx"));
            Assert.Contains("<add key=\"PlusInstall\" value=\"1.0\" />", File.ReadAllText(Site + "web.config"));
            // The version key and connection string reach the Sub web.config because Sub is
            // registered as a sub-site.
            Assert.Contains("<add key=\"PlusInstall\" value=\"1.0\" />", File.ReadAllText(Site + "Sub/web.config"));
            Assert.Contains("<add name=\"PlusInstall\" connectionString=\"Data Source=PlusInstall\" providerName=\"Stubs.SqlServer\" />", File.ReadAllText(Site + "Sub/web.config"));
            // The block uses the same Start/End format as Manage.AddAutoPlay in RuleTests.
            Assert.Contains("<!--StartPlusInstall-->\r\n<%Server.Transfer(\"../Plus/PlusInstall/Auto.aspx\");%>\r\n<!--EndPlusInstall-->", File.ReadAllText(Site + "Admin/AdminFun/AutoPlay.aspx"));
            string mdb = Scalar("SELECT [ID] FROM [Tem_Mdb] WHERE [TableName]='PlusInstall'");
            Assert.Contains("Menu_Mdb.push([\"" + mdb + "\", \"PlusInstall model\"]);", File.ReadAllText(Site + "Admin/Js/Mdb.js"));
            // The per-model script lists the model's fields, here only Title.
            Assert.Equal("Mdb_Word=[];Mdb_Word.push([\"Title\", \"Title\"]);", File.ReadAllText(Site + "Admin/Js/Mdb/" + mdb + ".js"));
            // The style module's file is named after its new record ID, the path
            // StyleModule.ViewCreate writes.
            Assert.Equal("<p>PlusInstall</p>", File.ReadAllText(Site + "TemPlate/StyleModule/" + Scalar("SELECT [ID] FROM [Tem_StyleModule] WHERE [Title]='PlusInstall style'") + ".html"));
            Assert.Contains("Menu_Plus.push([\"PlusInstall\", \"PlusInstall\"]);", File.ReadAllText(Site + "Admin/Js/Plus.js"));
        }

        [Fact]
        public void RefusesPackageForAnotherDatabase()
        {
            // A mysql-only package is refused with a 0-prefixed message.
            Assert.Equal("0错误：插件支持的数据库版本与当前不符。", Install("PlusMysql", "1.0", "mysql"));
            Assert.Equal("", Id("PlusMysql"));
            Assert.False(Directory.Exists(Site + "Admin/Plus/PlusMysql"));
            // The refusal must leave no record, no plugin folder and no Plus_ template folder
            // behind.
            Assert.Empty(Directory.GetDirectories(Site + "TemPlate", "Plus_*"));
        }

        [Fact]
        public void UpgradesToHigherVersion()
        {
            Install("PlusUpgrade", "1.0");
            // Installing the same name with a higher version upgrades in place and still returns
            // "1".
            Assert.Equal("1", Install("PlusUpgrade", "1.1"));
            Assert.Equal("1.1", Scalar("SELECT [Version] FROM [Plus_Management] WHERE [PlusID]='PlusUpgrade'"));
            Assert.Equal("upgraded", Scalar("SELECT [Title] FROM [PlusUpgrade]"));
            // The upgrade must not add a second menu class.
            Assert.Equal("1", Scalar("SELECT COUNT(*) FROM [Manager_MenuClass] WHERE [DirectoryName]='PlusUpgrade'"));
            Assert.False(Directory.Exists(Site + "Admin/Plus/PlusUpgrade/Install/Upgrade"));
            Assert.Contains("<add key=\"PlusUpgrade\" value=\"1.1\" />", File.ReadAllText(Site + "Sub/web.config"));
            string aspx = File.ReadAllText(Site + "Admin/AdminFun/AutoPlay.aspx");
            // IndexOf equals LastIndexOf only when the AutoPlay block occurs exactly once.
            Assert.Equal(aspx.IndexOf("<!--StartPlusUpgrade-->"), aspx.LastIndexOf("<!--StartPlusUpgrade-->"));
        }

        [Fact]
        public void ViewsAndFindsPlugin()
        {
            Install("PlusView", "1.0");
            string id = Id("PlusView");
            Assert.Contains("\"Title\":\"PlusView\",\"Content\":\"PlusView plug-in\",\"PlusID\":\"PlusView\",\"Path\":\"PlusView\",\"Version\":\"1.0\"", Get("action=view&id=" + id));
            // An ID with no record gives an empty JSON object.
            Assert.Equal("{}", Get("action=view&id=0"));
            Assert.Equal("1", Get("action=exist&plusid=PlusView"));
            Assert.Equal("0", Get("action=exist&plusid=Nothing"));
        }

        [Fact]
        public void ListsFieldCalls()
        {
            Install("PlusField", "1.0");
            // The installed plugin's option is marked selected when its own ID is passed.
            Assert.Contains("<option value='" + Id("PlusField") + "' Selected='selected'>PlusField</option>", Get("action=fieldcall&id=" + Id("PlusField")));
        }

        [Fact]
        public void BuildsCallTag()
        {
            Install("PlusJs", "1.0");
            // The reply is URL-escaped, so it is unescaped once; the item values stay escaped
            // inside it, so a=x%20y still reads x%20y. namepass marks b with pass="true", and the
            // url item is built from path.
            Assert.Equal("<velbevio type=\"Plus\" name=\"PlusJs\" plusname=\"PlusJs\">\r\n <item value=\"url\">Plus%2fPlusJs%2fCall.aspx</item>\r\n <item value=\"a\">x%20y</item>\r\n <item value=\"b\" pass=\"true\">2</item></velbevio>",
                Uri.UnescapeDataString(Get("action=js&path=PlusJs&namelist=a,b&namepass=b&a=x%20y&b=2")));
        }

        [Fact]
        public void CreatesMenuScript()
        {
            Install("PlusMenu", "1.0");
            // Deleting Plus.js first proves that createjs rebuilds it from the installed records.
            File.Delete(Site + "Admin/Js/Plus.js");
            Assert.Equal("1", Get("action=createjs"));
            Assert.Contains("Menu_Plus.push([\"PlusMenu\", \"PlusMenu\"]);", File.ReadAllText(Site + "Admin/Js/Plus.js"));
        }

        [Fact]
        public void UninstallsAllOfIt()
        {
            Install("PlusGone", "1.0");
            Assert.Equal("1", Get("action=uninstall&id=" + Id("PlusGone")));
            Assert.Equal("", Id("PlusGone"));
            Assert.Equal("0", Scalar("SELECT COUNT(*) FROM [Manager_MenuClass] WHERE [DirectoryName]='PlusGone'"));
            Assert.Equal("0", Scalar("SELECT COUNT(*) FROM [Manager_MenuFiles] WHERE [FileName]='PlusGone list'"));
            Assert.Equal("0", Scalar("SELECT COUNT(*) FROM [Tem_Mdb] WHERE [TableName]='PlusGone'"));
            // sqlite_master is checked because the site database is SQLite; a count of 0 means the
            // plugin's table was dropped.
            Assert.Equal("0", Scalar("SELECT COUNT(*) FROM sqlite_master WHERE [name]='PlusGone'"));
            Assert.DoesNotContain("PlusGone", File.ReadAllText(Site + "web.config"));
            Assert.DoesNotContain("PlusGone", File.ReadAllText(Site + "Sub/web.config"));
            Assert.DoesNotContain("PlusGone", File.ReadAllText(Site + "Admin/AdminFun/AutoPlay.aspx"));
            Assert.DoesNotContain("PlusGone", File.ReadAllText(Site + "Admin/Js/Plus.js"));
            // The dll must be gone from both the main site and the Sub sub-site.
            Assert.False(File.Exists(Site + "Dll/PlusGone.dll") || File.Exists(Site + "Sub/Dll/PlusGone.dll"));
            Assert.False(Directory.Exists(Site + "Admin/Plus/PlusGone"));
        }

        [Fact]
        public void DeletesRecordOnly()
        {
            Install("PlusDel", "1.0");
            Assert.Equal("1", Get("action=del&id=" + Id("PlusDel")));
            Assert.Equal("", Id("PlusDel"));
            // del removes only the record, so the plugin's folder stays on disk.
            Assert.True(Directory.Exists(Site + "Admin/Plus/PlusDel"));
        }
    }
}
