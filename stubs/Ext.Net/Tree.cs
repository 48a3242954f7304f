// Ext.NET stand-in: tree nodes, icons, calendar events and other plain data types.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;

namespace Ext.Net
{
    public enum Icon
    {
        None, Add, Application, ApplicationViewTile, Award, Book, Building, BuildingKey, Cog, Computer, Delete,
        Folder, FolderGo, GroupGreen, House, LayoutDelete, Link, PackageGreen, PageWhite, PageYellow, Paper,
        Search, ServerNetwork, StatusOnlineAway, TableDelete, TableEdit, Tag, TagBlue, User, UserAstronaut,
        WrenchScrewdriver
    }

    public enum ParameterMode { Auto, Value, Raw }

    public partial class ConfigItem
    {
        public string Name { get; set; }
        public string Value { get; set; }
        public ParameterMode Mode { get; set; }

        public ConfigItem() { }

        public ConfigItem(string name, string value, ParameterMode mode)
        {
            Name = name;
            Value = value;
            Mode = mode;
        }

        public ConfigItem(string name, string value) : this(name, value, ParameterMode.Value) { }
    }

    public partial class ConfigItemCollection : List<ConfigItem>
    {
        public void Add(string name, string value)
        {
            Add(new ConfigItem(name, value));
        }

        public ConfigItem this[string name]
        {
            get { return this.FirstOrDefault(c => c.Name == name); }
        }
    }

    /// <summary>A tree node; custom attributes travel with it to the page (attribute "data-NAME").</summary>
    public partial class Node
    {
        public string NodeID { get; set; }
        public string Text { get; set; }
        public string Href { get; set; }
        public string HrefTarget { get; set; }
        public Icon Icon { get; set; }
        public string IconFile { get; set; }
        public string IconCls { get; set; }
        public string Cls { get; set; }
        public bool? Checked { get; set; }
        public bool Leaf { get; set; }
        public bool Expanded { get; set; }
        public string Qtitle { get; set; }
        public string Qtip { get; set; }
        public bool AllowDrag { get; set; } = true;
        public bool AllowDrop { get; set; } = true;
        public bool EmptyChildren { get; set; }
        public NodeCollection Children { get; } = new NodeCollection();
        public ConfigItemCollection CustomAttributes { get; } = new ConfigItemCollection();

        public string ToJson()
        {
            return JsonConvert.SerializeObject(ToDictionary());
        }

        /// <summary>
        /// Expanded, Cls, IconCls, HrefTarget, Qtitle, AllowDrag, AllowDrop and EmptyChildren never
        /// reach the JSON in this stub, so setting them has no effect on the page, while Ext.NET's
        /// node sends such settings to the client.
        /// </summary>
        internal Dictionary<string, object> ToDictionary()
        {
            Dictionary<string, object> d = new Dictionary<string, object>();
            d["id"] = NodeID;
            d["text"] = Text;
            if (Href != null) d["href"] = Href;
            if (Checked.HasValue) d["checked"] = Checked.Value;
            d["leaf"] = Leaf;
            if (IconFile != null) d["icon"] = IconFile;
            if (Icon != Icon.None) d["iconCls"] = "icon-" + Icon.ToString().ToLowerInvariant();
            if (Qtip != null) d["qtip"] = Qtip;
            foreach (ConfigItem c in CustomAttributes) d[c.Name] = c.Value;
            if (Children.Count > 0) d["children"] = Children.Select(n => n.ToDictionary()).ToList();
            return d;
        }

        public Node FindById(string id)
        {
            if (NodeID == id) return this;
            foreach (Node c in Children)
            {
                Node f = c.FindById(id);
                if (f != null) return f;
            }
            return null;
        }
    }

    public partial class NodeCollection : List<Node>
    {
        public NodeCollection() { }

        public NodeCollection(bool root) { }

        public string ToJson()
        {
            return JsonConvert.SerializeObject(this.Select(n => n.ToDictionary()).ToList());
        }
    }

    public partial class SubmittedNode
    {
        public string NodeID { get; set; }
        public string Text { get; set; }
        public bool Checked { get; set; }
        public Dictionary<string, string> Attributes { get; set; } = new Dictionary<string, string>();
    }

    public partial class SubmittedNodeCollection : List<SubmittedNode> { }

    /// <summary>An event of the calendar panel.</summary>
    public partial class EventModel
    {
        public int? EventId { get; set; }
        public int? CalendarId { get; set; }
        public string Title { get; set; }
        public DateTime? StartDate { get; set; }
        public DateTime? EndDate { get; set; }
        public bool? IsAllDay { get; set; }
        public string Notes { get; set; }
        public string Location { get; set; }
        public string Reminder { get; set; }
        public string Url { get; set; }
        public bool? IsNew { get; set; }
    }

    public partial class SelectedListItemCollection : List<ListItem> { }
}
