/*
 * Loads an XML configuration file into memory, adds, updates or removes elements, and writes the
 * document back to the path it came from. Elements are found by an XPath to a parent, an element
 * name and attribute values. Changes stay in memory until saveConfigDoc runs, so callers make all
 * their changes and then save once.
 */
using System.Collections.Generic;
using System.Xml;

namespace Base.Xml
{
    /// <summary>
    /// web.config修改
    /// </summary>
    public class Config
    {
        private XmlDocument configDoc = new XmlDocument();
        /// <summary>
        /// The load path is kept so saveConfigDoc writes back to the same file.
        /// </summary>
        private string configPath;
        /// <summary>
        /// 读取配置文件
        /// </summary>
        public Config(string ConfigPath)
        {
            configPath = ConfigPath;
            configDoc.Load(ConfigPath);
        }
        /// <summary>
        /// 设置wz下keyName属性为keyValue的name节点的属性，没有时新增
        /// </summary>
        public void modifyElement(string wz, string Name, string KeyName, string KeyValue, Dictionary<string, string> Attributes)
        {
            // wz is an XPath evaluated from the document; if nothing matches, parent is null and
            // the next line throws.
            XmlNode parent = configDoc.SelectSingleNode(wz);
            XmlElement element = null;
            foreach (XmlElement node in parent.SelectNodes(Name))
            {
                // There is no break, so when several elements match, the last one is updated.
                if (node.GetAttribute(KeyName).Equals(KeyValue)) { element = node; }
            }
            if (element == null)
            {
                // A new element gets only the attributes in Attributes, so KeyName must be among
                // them for later lookups to find it.
                element = configDoc.CreateElement(Name);
                parent.AppendChild(element);
            }
            foreach (KeyValuePair<string, string> attribute in Attributes)
            {
                // SetAttribute overwrites an existing value and leaves other attributes untouched.
                element.SetAttribute(attribute.Key, attribute.Value);
            }
        }
        /// <summary>
        /// 删除wz下带有这些属性的name节点
        /// </summary>
        public void removeElement(string wz, string Name, Dictionary<string, string> Attributes)
        {
            XmlNode parent = configDoc.SelectSingleNode(wz);
            XmlNodeList list = parent.SelectNodes(Name);
            // Walks from last to first so removing a node does not shift the indexes still to be
            // visited.
            for (int i = list.Count - 1; i >= 0; i--)
            {
                bool isvalid = true;
                foreach (KeyValuePair<string, string> attribute in Attributes)
                {
                    // Every pair must match. An absent attribute reads as "", so it matches only
                    // an empty value. An empty dictionary removes every Name element.
                    if (!((XmlElement)list[i]).GetAttribute(attribute.Key).Equals(attribute.Value)) { isvalid = false; }
                }
                if (isvalid) { parent.RemoveChild(list[i]); }
            }
        }
        /// <summary>
        /// 保存配置文件
        /// </summary>
        public void saveConfigDoc()
        {
            // Nothing is written to disk until this runs.
            configDoc.Save(configPath);
        }
    }
}
