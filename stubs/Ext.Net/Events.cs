// Ext.NET stand-in: event arguments and attributes the pages use.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Ext.Net
{
    [AttributeUsage(AttributeTargets.Method)]
    public partial class DirectMethodAttribute : Attribute
    {
        public string Namespace { get; set; }
        /// <summary>The client masks the page with Msg while the call runs.</summary>
        public bool ShowMask { get; set; }
        public string Msg { get; set; }
    }

    public partial class Parameter : System.Web.UI.Control
    {
        public ParameterMode Mode { get; set; }

        public string Name { get; set; }
        public string Value { get; set; }

        public Parameter() { }

        public Parameter(string name, string value)
        {
            Name = name;
            Value = value;
        }

        public Parameter(string name, string value, ParameterMode mode) : this(name, value)
        {
            Mode = mode;
        }
    }

    /// <summary>Extra parameters posted as the JSON object __ExtraParams, in their order.</summary>
    public partial class ParameterCollection : List<Parameter>
    {
        /// <summary>The value of the named parameter (null when absent).</summary>
        public string this[string name]
        {
            get { Parameter p = this.FirstOrDefault(x => x.Name == name); return p == null ? null : p.Value; }
        }
    }

    public partial class DirectEventArgs : EventArgs
    {
        public ParameterCollection ExtraParams { get; private set; }
        public string Name { get; private set; }

        public DirectEventArgs(string name, string extraParamsJson)
        {
            Name = name;
            ExtraParams = new ParameterCollection();
            if (string.IsNullOrEmpty(extraParamsJson)) return;
            foreach (JProperty p in ((JObject)Parse(extraParamsJson)).Properties())
                ExtraParams.Add(new Parameter(p.Name, p.Value.Type == JTokenType.String ? (string)p.Value : p.Value.ToString(Newtonsoft.Json.Formatting.None)));
        }
    }

    public delegate void DirectEventHandler(object sender, DirectEventArgs e);

    public partial class DirectEventArgs
    {
        /// <summary>Parses posted JSON keeping date-like strings as strings.</summary>
        public static JToken Parse(string json)
        {
            using (JsonTextReader reader = new JsonTextReader(new System.IO.StringReader(json)) { DateParseHandling = DateParseHandling.None })
                return JToken.Load(reader);
        }
    }

    /// <summary>A server event of its parent component (markup: &lt;ext:DirectEvent Name="Select" OnEvent="handler"&gt; with Parameter children).</summary>
    public partial class DirectEvent : System.Web.UI.Control
    {
        public string Name { get; set; }
        public event DirectEventHandler Event;

        public List<Parameter> ExtraParams
        {
            get { return Controls.OfType<Parameter>().ToList(); }
        }

        public void Fire(object sender, DirectEventArgs e)
        {
            if (Event != null) Event(sender, e);
        }

        protected override void Render(System.Web.UI.HtmlTextWriter writer) { }
    }

    public static partial class JSON
    {
        public static string Serialize(object obj)
        {
            return JsonConvert.SerializeObject(obj);
        }

        public static T Deserialize<T>(string json)
        {
            return JsonConvert.DeserializeObject<T>(json);
        }

        public static object Deserialize(string json)
        {
            return JsonConvert.DeserializeObject(json);
        }
    }

    /// <summary>A JSON object argument of a DirectMethod; ToString gives its JSON.</summary>
    public partial class JsonObject : Dictionary<string, object>
    {
        public override string ToString()
        {
            return JsonConvert.SerializeObject(this);
        }
    }

    /// <summary>Turns submitted grid records (a JSON array) into &lt;records&gt;&lt;record&gt;&lt;FIELD&gt;value...</summary>
    public partial class StoreSubmitDataEventArgs : EventArgs
    {
        private readonly string json;

        public StoreSubmitDataEventArgs(string json, object parameters)
        {
            this.json = json;
        }

        public XmlNode Xml
        {
            get
            {
                XmlDocument doc = new XmlDocument();
                XmlElement records = doc.CreateElement("records");
                doc.AppendChild(records);
                foreach (JObject o in JArray.Parse(json).OfType<JObject>())
                {
                    XmlElement record = doc.CreateElement("record");
                    foreach (JProperty p in o.Properties())
                    {
                        XmlElement field = doc.CreateElement(XmlConvert.EncodeLocalName(p.Name));
                        field.InnerText = p.Value.Type == JTokenType.Null ? "" : p.Value.ToString();
                        record.AppendChild(field);
                    }
                    records.AppendChild(record);
                }
                return doc;
            }
        }
    }
}
