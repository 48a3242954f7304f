/*
 * Reads and writes key/value settings kept as add elements in an XML file under the site root.
 * GetAppSettings locates the file through GetConfigFile and falls back to Web.config appSettings
 * when the root or file is missing. SetValue edits a document that is already loaded, and the
 * caller must save it for the change to reach the file. Both use FindNode, so lookups and updates
 * match the same element.
 */
using System;
using System.Configuration;
using System.IO;
using System.Web;
using System.Xml;

namespace ALSAREL.Component.Tools.DotNetConfig
{
    /// <summary>
    /// 配置文件读写：站点的 App_Code/Config.xml（根节点 appSettings，add 节点的 key/value），
    /// 每次读取都重新加载文件，WebRegist、修改密码、参数设置写入后立即生效。
    /// </summary>
    public class ConfigHelper
    {
        /// <summary>
        /// 设置文件的相对路径（相对站点根目录）
        /// </summary>
        private const string ConfigFileName = "App_Code/Config.xml";

        /// <summary>
        /// 取得配置项的值：读 App_Code/Config.xml（文件不存在时读 Web.config 的 appSettings）；没有时返回 null
        /// </summary>
        /// <param name="key">配置项名称</param>
        public static string GetAppSettings(string key)
        {
            string file = GetConfigFile();
            if (file == null || !File.Exists(file))
            {
                return ConfigurationManager.AppSettings[key];
            }
            XmlDocument xDoc = new XmlDocument();
            // The file is loaded again on every call, so each read parses the whole file.
            xDoc.Load(file);
            // When several add elements share the key, the first in document order is used.
            XmlElement node = FindNode(xDoc, "appSettings/add", key);
            return node == null ? null : node.GetAttribute("value");
        }

        /// <summary>
        /// 设置 XML 中某个 key 的值：节点存在则修改 value，不存在则新增一个节点
        /// </summary>
        /// <param name="xDoc">已加载的 XML 文档</param>
        /// <param name="xpath">节点路径，如 "appSettings/add"</param>
        /// <param name="key">key 属性</param>
        /// <param name="value">value 属性</param>
        public static void SetValue(XmlDocument xDoc, string xpath, string key, string value)
        {
            XmlElement node = FindNode(xDoc, xpath, key);
            if (node == null)
            {
                // The path is split at its last slash: "appSettings/add" gives parent appSettings
                // and element add. A path with no slash, or only a leading slash, has no parent
                // path and uses the document element.
                int index = xpath.LastIndexOf('/');
                string parentPath = index > 0 ? xpath.Substring(0, index) : null;
                string nodeName = index >= 0 ? xpath.Substring(index + 1) : xpath;

                XmlNode parent = parentPath != null ? xDoc.SelectSingleNode(parentPath) : xDoc.DocumentElement;
                // When the parent path matches nothing, the new element goes under the document
                // element. In an empty document, a root named after the parent path, or
                // appSettings, is created first.
                if (parent == null)
                {
                    if (xDoc.DocumentElement != null)
                    {
                        parent = xDoc.DocumentElement;
                    }
                    else
                    {
                        parent = xDoc.AppendChild(xDoc.CreateElement(parentPath ?? "appSettings"));
                    }
                }
                node = xDoc.CreateElement(nodeName);
                node.SetAttribute("key", key);
                parent.AppendChild(node);
            }
            // An existing element keeps its position and other attributes; only value is replaced.
            node.SetAttribute("value", value);
        }

        /// <summary>
        /// 按 key 属性查找节点（逐个比较，key 中的引号不影响查找）
        /// </summary>
        private static XmlElement FindNode(XmlDocument xDoc, string xpath, string key)
        {
            // Elements are compared one by one instead of putting the key into the XPath, so keys
            // containing quotes still match exactly.
            XmlNodeList nodes = xDoc.SelectNodes(xpath);
            if (nodes == null)
            {
                return null;
            }
            foreach (XmlNode n in nodes)
            {
                XmlElement element = n as XmlElement;
                if (element != null && element.GetAttribute("key") == key)
                {
                    return element;
                }
            }
            return null;
        }

        /// <summary>
        /// 设置文件的完整路径：站点根目录（宿主中为 HttpRuntime.AppDomainAppPath，否则为环境变量 ALSAREL_SITE）下的 App_Code/Config.xml
        /// </summary>
        private static string GetConfigFile()
        {
            string root = null;
            // AppDomainAppPath can fail outside a hosted site, so any exception there just moves
            // on to the environment variable.
            try
            {
                root = HttpRuntime.AppDomainAppPath;
            }
            catch (Exception)
            {
                root = null;
            }
            if (string.IsNullOrEmpty(root))
            {
                root = Environment.GetEnvironmentVariable("ALSAREL_SITE");
            }
            if (string.IsNullOrEmpty(root))
            {
                return null;
            }
            // Slashes in the relative path are turned into the platform separator before joining.
            return Path.Combine(root, ConfigFileName.Replace('/', Path.DirectorySeparatorChar));
        }
    }
}
