/*
 * Runs the helpers that the plugin actions depend on inside the test process, with no running
 * site. Covered are XML reading, editing web.config-style files, the AutoPlay page blocks,
 * whole-number checks and the paged JSON used by the list actions. Each test builds its own input
 * and needs no shared state.
 */
using System.Collections.Generic;
using System.Data;
using System.IO;
using Base.Fun;
using Base.Page;
using Base.Xml;
using Management;
using Xunit;

namespace Tests
{
    /// <summary>
    /// 操作所依赖的规则，在测试进程内执行
    /// </summary>
    public class RuleTests
    {
        [Fact]
        public void XmlHelperReadsLengthsAndNestedValues()
        {
            // An empty path makes the helper read the second argument as XML text, and node paths
            // start below the root element.
            XmlHelper xml = new XmlHelper("", "<root><menu><list name='a' /><!--x--><list name='b' /></menu><webconfig><list><con name='key'>k1</con><con name='value'>v1</con></list><list><con name='key'>k2</con></list></webconfig></root>");
            // The comment between the two list elements is not counted, so menu has 2 child
            // elements.
            Assert.Equal(2, xml.GetNodeLength("menu"));
            // Both webconfig lists are counted together: 2 con elements plus 1 con element gives
            // 3.
            Assert.Equal(3, xml.GetNodeListLength("webconfig/list/con"));
            Assert.Equal("b", xml.GetAttributeValue("menu/list", 1, "name"));
            // Index 1 picks the second list, and con index 0 inside it holds k2.
            Assert.Equal("k2", xml.GetValue("webconfig/list", 1, "con", 0));
            Assert.Equal("value", xml.GetAttributeValue("webconfig/list", 0, "con", 1, "name"));
            // The second list has only one con, so index 1 is out of range and the expected result
            // is an empty string, not an exception.
            Assert.Equal("", xml.GetAttributeValue("webconfig/list", 1, "con", 1, "name"));
            Assert.Equal("", xml.GetValue("missing"));
        }

        [Fact]
        public void ConfigModifiesAndRemovesElements()
        {
            // A temporary file is used because Config works on a file path and saves back to that
            // same file.
            string path = Path.GetTempFileName();
            File.WriteAllText(path, "<configuration><appSettings><add key='a' value='1' /><add key='b' value='2' /></appSettings></configuration>");
            Config config = new Config(path);
            // Key a matches an existing element, so its attributes are rewritten and value becomes
            // 9 while the element keeps its place.
            config.modifyElement("configuration/appSettings", "add", "key", "a", new Dictionary<string, string> { { "key", "a" }, { "value", "9" } });
            // No element has key c, so a new add element is appended at the end.
            config.modifyElement("configuration/appSettings", "add", "key", "c", new Dictionary<string, string> { { "key", "c" }, { "value", "3" } });
            // This removes the element whose attributes match key b, which leaves a first and c
            // second.
            config.removeElement("configuration/appSettings", "add", new Dictionary<string, string> { { "key", "b" } });
            config.saveConfigDoc();
            // Reading the file again shows that saveConfigDoc wrote the changes.
            XmlHelper xml = new XmlHelper(path, "");
            Assert.Equal(2, xml.GetNodeLength("appSettings"));
            Assert.Equal("9", xml.GetAttributeValue("appSettings/add", 0, "value"));
            Assert.Equal("c", xml.GetAttributeValue("appSettings/add", 1, "key"));
            File.Delete(path);
        }

        [Fact]
        public void AutoPlayBlocksAreAddedAndRemovedByPlugin()
        {
            // Each call appends a blank line and then a block wrapped in Start and End comments
            // named after the plugin.
            string aspx = Manage.AddAutoPlay(Manage.AddAutoPlay("<%@ Page %>", "One", "../Plus/One/a.aspx"), "Two", "../Plus/Two/b.aspx");
            // Removing One drops its block together with the blank line before it, so only the
            // page header and Two's block remain.
            Assert.Equal("<%@ Page %>\r\n\r\n<!--StartTwo-->\r\n<%Server.Transfer(\"../Plus/Two/b.aspx\");%>\r\n<!--EndTwo-->", Manage.RemoveAutoPlay(aspx, "One"));
        }

        [Fact]
        public void NumbersMustBeWhole()
        {
            // Whole positive numbers come back unchanged; any other text, including negative
            // numbers, comes back as "0".
            Assert.Equal("12", fun.IsZero("12"));
            Assert.Equal("0", fun.IsZero("1 or 1=1"));
            Assert.Equal("0", fun.IsZero("-3"));
            Assert.True(fun.pnumeric("7"));
            // Zero is not accepted, so pnumeric needs a value of at least 1.
            Assert.False(fun.pnumeric("0"));
        }

        [Fact]
        public void DataTableBecomesPagedJson()
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("Id");
            dt.Columns.Add("Title");
            // The title holds a quote and a backslash so the test can check JSON escaping.
            dt.Rows.Add("4", "a \"b\"\\");
            dt.Rows.Add("3", "c");
            // Each row becomes an id taken from the first column plus a cell array of every column
            // in order.
            Assert.Equal("{\"page\":2,\"total\":5,\"rows\": [{\"id\":\"4\", \"cell\":[\"4\",\"a \\\"b\\\"\\\\\"]},{\"id\":\"3\", \"cell\":[\"3\",\"c\"]}]}", Json.DataTable2Json(2, 5, dt));
            // A table with no rows and a total of 0 gives only page and total, the same shape the
            // site list returns when nothing matches.
            Assert.Equal("{\"page\":1,\"total\":0}", Json.DataTable2Json(1, 0, dt.Clone()));
        }
    }
}
