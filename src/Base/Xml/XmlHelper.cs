/*
 * Loads an XML document from a file or, when the file is absent, from fallback text, then answers
 * read-only queries with XPath relative to the root element. Every getter goes through the private
 * Node helpers and then Text or Attribute. These turn a missing document, node or attribute into
 * "" or 0 instead of an exception. Dispose only drops the root reference, after which every query
 * behaves as if the document were empty.
 */
using System;
using System.Xml;

namespace Base.Xml
{
    /// <summary>
    /// XML读取，路径相对根节点
    /// </summary>
    public class XmlHelper : IDisposable
    {
        /// <summary>
        /// Null when neither the file nor the content was loaded, and after Dispose.
        /// </summary>
        private XmlElement root;
        /// <summary>
        /// 读取文件，文件不存在时读取给定内容
        /// </summary>
        public XmlHelper(string FilePath, string Content)
        {
            XmlDocument xmlDoc = new XmlDocument();
            // With a null resolver, external DTDs and entities are not fetched while loading.
            xmlDoc.XmlResolver = null;
            if (System.IO.File.Exists(FilePath))
            {
                xmlDoc.Load(FilePath);
            }
            else if (Content.Length > 0)
            {
                // If the file is missing and Content is empty, nothing is loaded and
                // DocumentElement stays null.
                xmlDoc.LoadXml(Content);
            }
            root = xmlDoc.DocumentElement;
        }
        /// <summary>
        /// 第i个符合的节点，没有时为null
        /// </summary>
        private XmlNode Node(string XPath, int i)
        {
            XmlNodeList list = root == null ? null : root.SelectNodes(XPath);
            // An index at or past the number of matches gives null; for example, i = 2 with two
            // matches gives null.
            return list != null && i < list.Count ? list[i] : null;
        }
        /// <summary>
        /// 第j个节点下第i个子节点
        /// </summary>
        private XmlNode Node(string XPath, int j, string Child, int i)
        {
            XmlNode node = Node(XPath, j);
            // For example, Node("item", 1, "title", 0) is the first title under the second item;
            // an out-of-range i yields null through the XmlNodeList indexer.
            return node == null ? null : node.SelectNodes(Child)[i];
        }
        /// <summary>
        /// 节点文本，没有时为空
        /// </summary>
        private static string Text(XmlNode node)
        {
            // InnerText joins the text of all descendants, not only direct text.
            return node == null ? "" : node.InnerText;
        }
        /// <summary>
        /// 节点属性，没有时为空
        /// </summary>
        private static string Attribute(XmlNode node, string Name)
        {
            XmlAttribute attribute = node == null ? null : node.Attributes[Name];
            return attribute == null ? "" : attribute.Value;
        }
        /// <summary>
        /// 第一个节点的值
        /// </summary>
        public string GetValue(string XPath)
        {
            return Text(Node(XPath, 0));
        }
        /// <summary>
        /// 第i个节点的值
        /// </summary>
        public string GetValue(string XPath, int i)
        {
            return Text(Node(XPath, i));
        }
        /// <summary>
        /// 第j个节点下第i个子节点的值
        /// </summary>
        public string GetValue(string XPath, int j, string Child, int i)
        {
            return Text(Node(XPath, j, Child, i));
        }
        /// <summary>
        /// 第一个节点的属性
        /// </summary>
        public string GetAttributeValue(string XPath, string Name)
        {
            return Attribute(Node(XPath, 0), Name);
        }
        /// <summary>
        /// 第j个节点的属性
        /// </summary>
        public string GetAttributeValue(string XPath, int j, string Name)
        {
            return Attribute(Node(XPath, j), Name);
        }
        /// <summary>
        /// 第j个节点下第i个子节点的属性
        /// </summary>
        public string GetAttributeValue(string XPath, int j, string Child, int i, string Name)
        {
            return Attribute(Node(XPath, j, Child, i), Name);
        }
        /// <summary>
        /// 第一个节点的子节点数
        /// </summary>
        public int GetNodeLength(string XPath)
        {
            XmlNode node = Node(XPath, 0);
            // "*" counts only child elements, not text or comments.
            return node == null ? 0 : node.SelectNodes("*").Count;
        }
        /// <summary>
        /// 符合的节点数
        /// </summary>
        public int GetNodeListLength(string XPath)
        {
            // Counts all matches of XPath, whereas GetNodeLength counts the children of the first
            // match only.
            return root == null ? 0 : root.SelectNodes(XPath).Count;
        }
        /// <summary>
        /// 释放
        /// </summary>
        public void Dispose()
        {
            root = null;
        }
    }
}
