/*
 * Translates interface text by loading the language XML file from disk on every call. It returns
 * the value of the first item in the named section whose key equals the given text. When the file
 * or the item is missing, the original key comes back unchanged.
 */
using System.IO;
using System.Web;
using System.Xml;

namespace ALSAREL.Component.Configuration
{
    /// <summary>
    /// 多语言：界面文字按语言翻译。语言文件为站点下 Resources/Language/&lt;语言&gt;.xml，
    /// 格式 &lt;language&gt;&lt;section name="Menu"&gt;&lt;item key="原文" value="译文" /&gt;...；找不到时返回原文。
    /// </summary>
    public class Repository
    {
        public string TranslateWeb(string lang, string section, string key)
        {
            // With no application path, the root is empty and the file path becomes relative.
            string root = HttpRuntime.AppDomainAppPath ?? "";
            string file = Path.Combine(root, "Resources", "Language", lang + ".xml");
            if (!File.Exists(file)) return key;
            XmlDocument doc = new XmlDocument();
            doc.Load(file);
            foreach (XmlNode item in doc.SelectNodes("/language/section[@name='" + section + "']/item"))
            {
                if (item.Attributes["key"] != null && item.Attributes["key"].Value == key)
                    return item.Attributes["value"].Value;
            }
            return key;
        }
    }
}
