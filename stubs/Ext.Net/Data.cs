// Ext.NET stand-in: store reads, models, grid selection and columns, trees, calendar, charts.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Web;
using System.Web.UI;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Ext.Net
{
    public partial class StoreReadDataEventArgs : EventArgs
    {
        public int Start { get; set; }
        public int Limit { get; set; }
        public int Page { get; set; }
        public int Total { get; set; }
        public ParameterCollection Parameters { get; } = new ParameterCollection();
    }

    public delegate void StoreReadDataEventHandler(object sender, StoreReadDataEventArgs e);

    public enum ModelFieldType { Auto, String, Int, Float, Boolean, Date, Object }

    public partial class ModelField
    {
        public ModelFieldType Type { get; set; }
        public string Mapping { get; set; }

        public ModelField() { }

        public ModelField(string name) { Name = name; }

        public ModelField(string name, ModelFieldType type)
        {
            Name = name;
            Type = type;
        }
    }

    public partial class Model : Control
    {
        public string IDProperty { get; set; }
        public List<ModelField> Fields { get; } = new List<ModelField>();

        protected override void AddParsedSubObject(object obj)
        {
            if (obj is ModelField) Fields.Add((ModelField)obj);
            else base.AddParsedSubObject(obj);
        }
    }

    public partial class ModelCollection : List<Model> { }

    public partial class ReaderCollection : List<object> { }

    public partial class Store
    {
        public event StoreReadDataEventHandler ReadData;
        public int PageSize { get; set; }
        public bool RemoteSort { get; set; }
        public bool AutoLoad { get; set; } = true;
        public ModelCollection Model { get; } = new ModelCollection();
        public ReaderCollection Reader { get; } = new ReaderCollection();

        public override void FireDirectEvent(string name, DirectEventArgs e)
        {
            if (name == "Sync" && BeforeStoreChanged != null)
            {
                Sync();
                return;
            }
            if (name == "Submit" && SubmitData != null)
            {
                FireSubmit();
                return;
            }
            if (name != "Read" || ReadData == null)
            {
                base.FireDirectEvent(name, e);
                return;
            }
            HttpRequest req = HttpContext.Current.Request;
            StoreReadDataEventArgs args = new StoreReadDataEventArgs();
            args.Limit = Int(req.Form["limit"], PageSize > 0 ? PageSize : int.MaxValue);
            args.Page = Int(req.Form["page"], 1);
            args.Start = Int(req.Form["start"], (args.Page - 1) * (args.Limit == int.MaxValue ? 0 : args.Limit));
            args.Parameters.AddRange(e.ExtraParams);
            ReadData(this, args);
            DirectResponse r = DirectResponse.Current;
            r.Extra["data"] = Records;
            r.Extra["total"] = args.Total > 0 ? args.Total : Records.Count;
        }

        private static int Int(string s, int fallback)
        {
            int i;
            return int.TryParse(s, out i) ? i : fallback;
        }

        /// <summary>Reads the data again now (the ReadData handler runs on the server).</summary>
        public void Reload()
        {
            if (ReadData != null) ReadData(this, new StoreReadDataEventArgs { Limit = PageSize > 0 ? PageSize : int.MaxValue, Page = 1 });
            Changed();
            if (Parent is Component) ((Component)Parent).MarkChanged();
        }

        /// <summary>
        /// Empty in this stub, so filters are left in place; Ext.NET's ClearFilter sends script
        /// that clears the store's filters on the client.
        /// </summary>
        public void ClearFilter() { }

        /// <summary>Reads the data once when nothing is loaded yet (used to name a list field's posted value).</summary>
        internal void EnsureRead()
        {
            if (Records.Count == 0 && ReadData != null) ReadData(this, new StoreReadDataEventArgs { Limit = PageSize > 0 ? PageSize : int.MaxValue, Page = 1 });
        }

        public event StoreSubmitDataEventHandler SubmitData;

        /// <summary>"Submit": the records posted as JSON in the form field "data" (a browser sends the grid's records), or else the store's own data.</summary>
        private void FireSubmit()
        {
            string json = HttpContext.Current.Request.Form["data"];
            if (string.IsNullOrEmpty(json))
            {
                EnsureRead();
                json = JSON.Serialize(Records);
            }
            SubmitData(this, new StoreSubmitDataEventArgs(json, null));
        }
    }

    public enum StoreAction { Create, Update, Destroy }

    public partial class StoreCollection : StoreCollection<Store> { }
    public class StoreCollection<T> : List<T> { }

    /// <summary>The header filters of a grid (store read parameter "filterheader": JSON object of data index -> value).</summary>
    public partial class FilterHeaderConditions
    {
        public List<FilterHeaderCondition> Conditions { get; } = new List<FilterHeaderCondition>();

        public FilterHeaderConditions(string json)
        {
            if (string.IsNullOrEmpty(json)) return;
            foreach (KeyValuePair<string, Newtonsoft.Json.Linq.JToken> kv in Newtonsoft.Json.Linq.JObject.Parse(json))
                Conditions.Add(new FilterHeaderCondition { DataIndex = kv.Key, Token = kv.Value });
        }
    }

    public partial class FilterHeaderCondition
    {
        public string DataIndex { get; set; }
        internal Newtonsoft.Json.Linq.JToken Token { get; set; }

        public T Value<T>()
        {
            return Token.ToObject<T>();
        }
    }

    /// <summary>The records a store sends to save, as JSON.</summary>
    public partial class StoreDataHandler
    {
        public string JsonData { get; private set; }

        public StoreDataHandler(string jsonData)
        {
            JsonData = jsonData;
        }

        public List<T> ObjectData<T>()
        {
            return JsonConvert.DeserializeObject<List<T>>(JsonData);
        }
    }

    public partial class BeforeStoreChangedEventArgs : EventArgs
    {
        public StoreDataHandler DataHandler { get; set; }
        public StoreAction Action { get; set; }
        public List<object> ResponseRecords { get; } = new List<object>();
        public bool Cancel { get; set; }
    }

    public delegate void BeforeStoreChangedEventHandler(object sender, BeforeStoreChangedEventArgs e);

    /// <summary>A record of a store on the client.</summary>
    public partial class ModelProxy : Record
    {
        public string RecordID { get; set; }
    }

    /// <summary>A record of a store, as a page names it.</summary>
    public partial class Record
    {
        /// <summary>Marks the record saved; the plain HTML grid keeps no unsaved state, so nothing is left to do.</summary>
        public void Commit() { }
    }

    /// <summary>Holds data for the client script in Ext.NET; renders nothing here.</summary>
    public partial class ObjectHolder : System.Web.UI.Control { }

    public partial class Store
    {
        /// <summary>Saving records: the store's OnBeforeStoreChanged handler gets them (request __DirectEvent=&lt;StoreID&gt;.Sync, action, data).</summary>
        public event BeforeStoreChangedEventHandler BeforeStoreChanged;

        private void Sync()
        {
            HttpRequest req = HttpContext.Current.Request;
            BeforeStoreChangedEventArgs args = new BeforeStoreChangedEventArgs
            {
                DataHandler = new StoreDataHandler(req.Form["data"] ?? "[]"),
                Action = (StoreAction)Enum.Parse(typeof(StoreAction), req.Form["action"] ?? "Update", true)
            };
            BeforeStoreChanged(this, args);
            DirectResponse.Current.Extra["data"] = args.ResponseRecords;
        }

        public ModelProxy GetById(object id)
        {
            return new ModelProxy { RecordID = Convert.ToString(id) };
        }

        public Model ModelInstance
        {
            get
            {
                if (Model.Count == 0) Model.Add(new Model());
                return Model[0];
            }
        }
    }

    public delegate void StoreSubmitDataEventHandler(object sender, StoreSubmitDataEventArgs e);

    /// <summary>Builds a page of data and the total count.</summary>
    public partial class Paging<T>
    {
        public List<T> Data { get; set; }
        public int TotalRecords { get; set; }

        public Paging(IEnumerable<T> data, int totalRecords)
        {
            Data = data.ToList();
            TotalRecords = totalRecords;
        }
    }

    public partial class ColumnBase
    {
        public string ColumnID { get; set; }
        public int MaxWidth { get; set; }
        public int MinWidth { get; set; }
        public bool Sortable { get; set; }
        public int Flex { get; set; }
        public ColumnAlign Align { get; set; }
        public bool Groupable { get; set; }
        public Renderer Renderer { get; set; } = new Renderer();
        public List<ColumnBase> Columns { get; } = new List<ColumnBase>();
        public ComponentListeners Listeners { get; } = new ComponentListeners();

        public void Show() { Hidden = false; }
        public void Hide() { Hidden = true; }
    }

    public enum ColumnAlign { Left, Center, Right }

    public partial class Renderer
    {
        public string Fn { get; set; }
        public string Handler { get; set; }
    }

    public partial class ColumnCollection
    {
        public void AddRange(IEnumerable<ColumnBase> columns)
        {
            base.AddRange(columns);
        }
    }

    public partial class CheckColumn : Column
    {
        public bool Editable { get; set; }
    }

    public partial class DateColumn : Column
    {
        public string Format { get; set; }
    }

    public partial class NumberColumn : Column
    {
        public string Format { get; set; }
    }

    public partial class RowNumbererColumn : Column { }

    public partial class ImageCommandColumn : Column { }

    public partial class GridCommand
    {
        public string CommandName { get; set; }
        public Icon Icon { get; set; }
        public string Text { get; set; }
        public CommandToolTip ToolTip { get; } = new CommandToolTip();
    }

    /// <summary>A command's tool tip: shown as the button's title.</summary>
    public partial class CommandToolTip
    {
        public string Title { get; set; }
        public string Text { get; set; }
    }

    public partial class CommandColumn : Column
    {
        public List<GridCommand> Commands { get; } = new List<GridCommand>();
        /// <summary>Commands of a group of rows: the plain grid shows them on each row, handled by Listeners.GroupCommand.</summary>
        public List<GridCommand> GroupCommands { get; } = new List<GridCommand>();
    }

    public partial class TreeColumn : Column { }

    /// <summary>A column of links: the record's DataIndexHref value put into HrefPattern at {href}.</summary>
    public partial class HyperlinkColumn : Column
    {
        public string DataIndexHref { get; set; }
        public string HrefPattern { get; set; }
    }

    public partial class GridView : Component
    {
        public bool StripeRows { get; set; }
        public bool TrackOver { get; set; }
        public bool EnableTextSelection { get; set; }
        public string LoadingText { get; set; }
        public string EmptyText { get; set; }
        /// <summary>Row class script; the plain grid gives rows no extra class.</summary>
        public JFunction GetRowClass { get; } = new JFunction();

        protected override void Render(HtmlTextWriter writer) { }
    }

    public partial class TreeView : GridView { }

    /// <summary>A row's details below it: the plain grid shows every column of the row already.</summary>
    public partial class RowExpander : Component
    {
        public int ScrollOffset { get; set; }
        /// <summary>Loads the details of a row (its DirectMethod is called by the page's own script).</summary>
        public ComponentLoader Loader { get; set; }

        protected override void Render(HtmlTextWriter writer) { }
    }

    /// <summary>Grid features (grouping, summaries): the plain grid shows the rows as they are.</summary>
    public partial class Grouping : GridView
    {
        public string GroupHeaderTplString { get; set; }
        public bool HideGroupedHeader { get; set; }
    }

    public partial class GroupingSummary : Grouping { }

    public partial class Summary : GridView { }

    /// <summary>Grid plug-in of column filters: the plain grid shows all rows.</summary>
    public partial class FilterHeader : GridView { }

    public partial class DataSorter : Control
    {
        public string Property { get; set; }
        public string Direction { get; set; }
    }

    public partial class SelectedRow
    {
        public SelectedRow() { }

        public SelectedRow(int rowIndex)
        {
            RowIndex = rowIndex;
        }

        public string RecordID { get; set; }
        public int RowIndex { get; set; }

        public SelectedRow(string recordId)
        {
            RecordID = recordId;
        }
    }

    /// <summary>Rows selected by the server: the grid renders them with class x-selected (rows are known by the model's IDProperty).</summary>
    public partial class AbstractSelectionModel : Control
    {
        public List<string> ServerSelected { get; } = new List<string>();

        public void DeselectAll()
        {
            ServerSelected.Clear();
            ((Component)Parent).MarkChanged();
        }

        public void Select(params string[] ids)
        {
            ServerSelected.AddRange(ids);
            ((Component)Parent).MarkChanged();
        }
    }

    public partial class RowSelectionModel : AbstractSelectionModel
    {
        public string Mode { get; set; }

        private List<SelectedRow> selectedRows;

        /// <summary>Posted as &lt;grid ID&gt;_selected: the selected record ids, comma separated; rows the server adds are shown selected.</summary>
        public List<SelectedRow> SelectedRows
        {
            get
            {
                if (selectedRows == null)
                {
                    string posted = HttpContext.Current.Request.Form[Parent.UniqueID + "_selected"] ?? "";
                    selectedRows = posted.Split(',').Where(s => s.Length > 0).Select(s => new SelectedRow { RecordID = s }).ToList();
                }
                return selectedRows;
            }
        }

        /// <summary>Whether the record (by id or position) is among the selected rows.</summary>
        internal bool IsSelected(string recordId, int rowIndex)
        {
            return selectedRows != null && selectedRows.Any(r => (r.RecordID != null && r.RecordID == recordId) || (r.RecordID == null && r.RowIndex == rowIndex));
        }

        /// <summary>Sends the grid again with the selected rows.</summary>
        public void UpdateSelection()
        {
            ((Component)Parent).MarkChanged();
        }
    }

    public partial class CheckboxSelectionModel : RowSelectionModel { }

    public partial class SelectedCell
    {
        public string Value { get; set; }
        public string RecordID { get; set; }
        public string DataIndex { get; set; }
    }

    /// <summary>Posted as &lt;grid ID&gt;_cell: JSON {"Value":..,"RecordID":..,"DataIndex":..}.</summary>
    public partial class CellSelectionModel : AbstractSelectionModel
    {
        public SelectedCell SelectedCell
        {
            get
            {
                string posted = HttpContext.Current.Request.Form[Parent.UniqueID + "_cell"];
                return string.IsNullOrEmpty(posted) ? null : JsonConvert.DeserializeObject<SelectedCell>(posted);
            }
        }
    }

    public partial class SelectionModelCollection : List<Control>
    {
        public Control Primary
        {
            get { return Count == 0 ? null : this[0]; }
        }
    }

    public partial class GridPanel
    {
        public SelectionModelCollection SelectionModel { get; } = new SelectionModelCollection();

        public AbstractSelectionModel GetSelectionModel()
        {
            return (AbstractSelectionModel)SelectionModel.Primary;
        }

        public bool EnableColumnHide { get; set; }
        public ScrollMode Scroll { get; set; }
        public List<Component> Plugins { get; } = new List<Component>();

        partial void ParsedSubObject(object obj)
        {
            if (obj is RowSelectionModel || obj is CellSelectionModel) SelectionModel.Add((Control)obj);
        }
    }

    public enum ScrollMode { Both, Horizontal, Vertical, None }

    public partial class ComponentLoader
    {
        /// <summary>The HTML of a grid built in code (its stores bound), for the client to insert.</summary>
        public static string ToConfig(GridPanel grid)
        {
            foreach (Store store in grid.Store)
                if (store.Records.Count == 0 && store.DataSource != null) store.DataBind();
            System.IO.StringWriter html = new System.IO.StringWriter();
            grid.RenderControl(new HtmlTextWriter(html));
            return html.ToString();
        }
    }

    public partial class NodeLoadEventArgs : EventArgs
    {
        public string NodeID { get; set; }
        public NodeCollection Nodes { get; } = new NodeCollection();
    }

    public delegate void NodeLoadEventHandler(object sender, NodeLoadEventArgs e);

    /// <summary>The store of a tree: its ReadData event fills the tree's Root (or e.Nodes).</summary>
    public partial class TreeStore : Component
    {
        public event NodeLoadEventHandler ReadData;
        public ModelCollection Model { get; } = new ModelCollection();

        public override void FireDirectEvent(string name, DirectEventArgs e)
        {
            if (name != "Read" || ReadData == null)
            {
                base.FireDirectEvent(name, e);
                return;
            }
            NodeLoadEventArgs args = new NodeLoadEventArgs { NodeID = HttpContext.Current.Request.Form["node"] };
            ReadData(this, args);
            TreePanel tree = Parent as TreePanel;
            DirectResponse.Current.Extra["data"] = args.Nodes.Count > 0 || tree == null ? args.Nodes.Select(n => n.ToDictionary()).ToList() : tree.Root.Select(n => n.ToDictionary()).ToList();
            if (tree != null) tree.MarkChanged();
        }

        protected override void Render(HtmlTextWriter writer) { }
    }

    /// <summary>A tree rendered as nested lists; checked nodes are posted as &lt;tree ID&gt;_checked (ids, comma separated), none ticked gives null.</summary>
    public partial class TreePanel : Panel
    {
        public NodeCollection Root { get; } = new NodeCollection();
        public bool RootVisible { get; set; } = true;
        public bool UseArrows { get; set; }
        public List<GridView> View { get; } = new List<GridView>();
        public ColumnModel ColumnModel { get; } = new ColumnModel();
        public List<TreeStore> Store { get; } = new List<TreeStore>();
        public bool ForceFit { get; set; }

        public Node GetNode(string id)
        {
            return Root.Select(n => n.FindById(id)).FirstOrDefault(n => n != null);
        }

        public TreeNodeProxy GetNodeById(object id)
        {
            return new TreeNodeProxy(this, Convert.ToString(id));
        }

        /// <summary>The checked nodes (null when none), with their attributes: those of the tree's own node, else those
        /// posted as &lt;tree ID&gt;_records (JSON array of the checked nodes' records).</summary>
        public SubmittedNodeCollection CheckedNodes
        {
            get
            {
                SubmittedNodeCollection list = new SubmittedNodeCollection();
                string posted = HttpContext.Current.Request.Form[UniqueID + "_checked"] ?? "";
                string records = HttpContext.Current.Request.Form[UniqueID + "_records"];
                List<Dictionary<string, object>> recs = string.IsNullOrEmpty(records) ? new List<Dictionary<string, object>>() : JsonConvert.DeserializeObject<List<Dictionary<string, object>>>(records);
                foreach (string id in posted.Split(',').Where(s => s.Length > 0))
                {
                    Node n = GetNode(id);
                    Dictionary<string, object> rec = n != null ? n.ToDictionary() : recs.FirstOrDefault(r => Convert.ToString(r["id"]) == id) ?? new Dictionary<string, object>();
                    SubmittedNode sn = new SubmittedNode { NodeID = id, Text = rec.ContainsKey("text") ? Convert.ToString(rec["text"]) : null, Checked = true };
                    foreach (KeyValuePair<string, object> kv in rec.Where(kv => kv.Key != "children")) sn.Attributes[kv.Key] = Convert.ToString(kv.Value);
                    list.Add(sn);
                }
                return list.Count == 0 ? null : list;
            }
        }

        /// <summary>The selected node, posted as &lt;tree ID&gt;_selected: a JSON object of its attributes (the clicked record's data, with "id").</summary>
        public SubmittedNodeCollection SelectedNodes
        {
            get
            {
                SubmittedNodeCollection list = new SubmittedNodeCollection();
                string posted = HttpContext.Current.Request.Form[UniqueID + "_selected"];
                if (string.IsNullOrEmpty(posted)) return list;
                JObject o = (JObject)DirectEventArgs.Parse(posted);
                SubmittedNode node = new SubmittedNode { NodeID = (string)o["id"], Text = (string)o["text"] };
                foreach (JProperty p in o.Properties()) node.Attributes[p.Name] = p.Value.Type == JTokenType.String ? (string)p.Value : p.Value.ToString(Formatting.None);
                list.Add(node);
                return list;
            }
        }

        protected override void AddParsedSubObject(object obj)
        {
            if (obj is GridView) View.Add((GridView)obj);
            base.AddParsedSubObject(obj);
        }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            base.RenderContents(writer);
            RenderNodes(writer, RootVisible ? Root : Root.SelectMany(n => n.Children));
        }

        private void RenderNodes(HtmlTextWriter writer, IEnumerable<Node> nodes)
        {
            string click = ClientHandler(Listeners.ItemClick, "view,record,item,index,e");
            string dbl = ClientHandler(Listeners.ItemDblClick, "view,record,item,index,e");
            // a view's Drop listener lets a node be dragged onto another: before, after (upper or lower quarter) or append
            string drop = View.Select(v => ClientHandler(v.Listeners.Drop, "node,data,overModel,dropPosition")).FirstOrDefault(h => h != null);
            writer.Write("<ul>");
            foreach (Node n in nodes)
            {
                Dictionary<string, object> data = n.ToDictionary().Where(kv => kv.Key != "children").ToDictionary(kv => kv.Key, kv => kv.Value);
                string record = HttpUtility.HtmlAttributeEncode(JsonConvert.SerializeObject(data));
                string call = "(this,{data:JSON.parse(this.parentNode.dataset.record),getId:function(){return this.data.id}},this,0,{stopEvent:function(){}})";
                writer.Write("<li data-record=\"" + record + "\">");
                if (n.Checked.HasValue)
                    writer.Write("<input type=\"checkbox\" name=\"" + UniqueID + "_checked\" value=\"" + HttpUtility.HtmlAttributeEncode(n.NodeID) + "\"" + (n.Checked.Value ? " checked=\"checked\"" : "") + " />");
                writer.Write("<a" + (n.Href != null ? " href=\"" + HttpUtility.HtmlAttributeEncode(n.Href) + "\"" : "")
                    + (click != null ? " onclick=\"" + HttpUtility.HtmlAttributeEncode(click + call + ";return false;") + "\"" : "")
                    + (dbl != null ? " ondblclick=\"" + HttpUtility.HtmlAttributeEncode(dbl + call) + "\"" : "")
                    + (drop != null ? " draggable=\"true\" ondragstart=\"event.dataTransfer.setData('text/plain',this.parentNode.dataset.record)\" ondragover=\"event.preventDefault()\" ondrop=\""
                        + HttpUtility.HtmlAttributeEncode("event.preventDefault();var b=this.getBoundingClientRect(),y=(event.clientY-b.top)/b.height;" + drop
                        + "(this,{records:[{data:JSON.parse(event.dataTransfer.getData('text/plain'))}]},{data:JSON.parse(this.parentNode.dataset.record)},y<0.25?'before':y>0.75?'after':'append')") + "\"" : "") + ">"
                    + HttpUtility.HtmlEncode(n.Text) + "</a>");
                // check columns show the node's value; ticking one raises the column's CheckChange listener
                foreach (CheckColumn c in Controls.OfType<CheckColumn>())
                {
                    object v;
                    string change = ClientHandler(c.Listeners.CheckChange, "column,rowIndex,checked,record");
                    bool on = data.TryGetValue(c.DataIndex ?? "", out v) && (Convert.ToString(v) == "1" || Convert.ToString(v).ToLower() == "true");
                    writer.Write(" <label><input type=\"checkbox\"" + (on ? " checked=\"checked\"" : "") + (change == null ? " disabled=\"disabled\"" : " onchange=\""
                        + HttpUtility.HtmlAttributeEncode(change + "(this,0,this.checked,{data:JSON.parse(this.closest('li').dataset.record)})") + "\"") + " />" + HttpUtility.HtmlEncode(c.Text) + "</label>");
                }
                HyperlinkColumn link = ColumnModel.Columns.Concat(Controls.OfType<ColumnBase>()).OfType<HyperlinkColumn>().FirstOrDefault();
                ConfigItem linkText = link == null ? null : n.CustomAttributes[link.DataIndex];
                if (linkText != null && !string.IsNullOrEmpty(linkText.Value))
                    writer.Write(" <a href=\"" + HttpUtility.HtmlAttributeEncode(link.HrefPattern.Replace("{href}", n.CustomAttributes[link.DataIndexHref].Value)) + "\">" + HttpUtility.HtmlEncode(linkText.Value) + "</a>");
                if (n.Children.Count > 0) RenderNodes(writer, n.Children);
                writer.Write("</li>");
            }
            writer.Write("</ul>");
        }
    }

    public partial class TreePanel
    {
        /// <summary>The root: the tree's first node when the root is shown, else the top of the tree.</summary>
        public TreeNodeProxy GetRootNode()
        {
            return new TreeNodeProxy(this, null);
        }

        public TreeSelectionModel GetSelectionModel()
        {
            return new TreeSelectionModel(this);
        }

        /// <summary>Shows the tree as the page builds it now: the client fetches the page again and takes the tree from it.</summary>
        public void Refresh()
        {
            X.AddScript("fetch(location.href,{credentials:'same-origin'}).then(function(r){return r.text();}).then(function(h){var n=new DOMParser().parseFromString(h,'text/html').getElementById('"
                + ClientID + "'),o=document.getElementById('" + ClientID + "');if(n&&o)o.outerHTML=n.outerHTML;})");
        }

        /// <summary>The client script that finds the list item of the node (null id: the root).</summary>
        internal string ClientNode(string id)
        {
            string tree = "document.getElementById('" + ClientID + "')";
            if (id == null) return RootVisible ? tree + ".querySelector('li')" : tree;
            return "[].find.call(" + tree + ".querySelectorAll('li[data-record]'),function(l){return JSON.parse(l.dataset.record).id==" + JsonConvert.SerializeObject(id) + ";})";
        }

        internal string NodeHtml(Node node)
        {
            System.IO.StringWriter html = new System.IO.StringWriter();
            RenderNodes(new HtmlTextWriter(html), new[] { node });
            string s = html.ToString();
            return s.Substring(4, s.Length - 9);
        }
    }

    /// <summary>Selecting a node marks its list item selected (class x-selected).</summary>
    public partial class TreeSelectionModel
    {
        private readonly TreePanel tree;

        public TreeSelectionModel(TreePanel tree)
        {
            this.tree = tree;
        }

        public void Select(Node node)
        {
            X.AddScript("var l=" + tree.ClientNode(node.NodeID) + ";if(l)l.classList.add('x-selected')");
        }
    }

    public partial class TreeNodeProxy
    {
        /// <summary>Adds the node under this one in the client's tree.</summary>
        public void AppendChild(Node node)
        {
            X.AddScript("(function(p){var u=p.querySelector(':scope>ul')||p.appendChild(document.createElement('ul'));u.insertAdjacentHTML('beforeend',"
                + JsonConvert.SerializeObject(tree.NodeHtml(node)) + ");})(" + tree.ClientNode(id) + ")");
        }

        private readonly TreePanel tree;
        private readonly string id;

        public TreeNodeProxy(TreePanel tree, string id)
        {
            this.tree = tree;
            this.id = id;
        }

        /// <summary>
        /// In this stub Checked is set only on a server-side Node found under Root, and then the
        /// whole tree is sent again; an id not found there ticks nothing. Ext.NET instead checks
        /// the node in the client tree by its id.
        /// </summary>
        public void SetChecked(bool value)
        {
            Node n = tree.GetNode(id);
            if (n != null) n.Checked = value;
            tree.MarkChanged();
        }

        /// <summary>
        /// In this stub the node is not selected and the tree is only sent again; Ext.NET selects
        /// the node in the client tree.
        /// </summary>
        public void Select()
        {
            tree.MarkChanged();
        }
    }

    public partial class EventModelCollection : List<EventModel> { }

    public partial class EventStore : Component
    {
        public EventModelCollection Events { get; } = new EventModelCollection();

        public override void DataBind()
        {
            Changed();
            if (Parent is Component) ((Component)Parent).MarkChanged();
        }

        public void Reload()
        {
            DataBind();
        }

        protected override void Render(HtmlTextWriter writer) { }
    }

    /// <summary>The calendar shows its events as a list (id, title, start, end, all-day, notes).</summary>
    public partial class CalendarPanel : Panel
    {
        private EventStore store;

        public EventStore EventStore
        {
            get
            {
                if (store == null)
                {
                    store = Controls.OfType<EventStore>().FirstOrDefault();
                    if (store == null) Controls.Add(store = new EventStore { ID = ID + "_events" });
                }
                return store;
            }
        }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            base.RenderContents(writer);
            writer.Write("<table class=\"x-calendar-events\">");
            foreach (EventModel ev in EventStore.Events)
                writer.Write("<tr data-record=\"" + HttpUtility.HtmlAttributeEncode(JsonConvert.SerializeObject(ev)) + "\"><td>" + ev.EventId + "</td><td>" + HttpUtility.HtmlEncode(ev.Title)
                    + "</td><td>" + (ev.StartDate.HasValue ? ev.StartDate.Value.ToString("yyyy-MM-dd HH:mm", CultureInfo.InvariantCulture) : "")
                    + "</td><td>" + (ev.EndDate.HasValue ? ev.EndDate.Value.ToString("yyyy-MM-dd HH:mm", CultureInfo.InvariantCulture) : "")
                    + "</td><td>" + HttpUtility.HtmlEncode(ev.Notes) + "</td></tr>");
            writer.Write("</table>");
        }
    }

    /// <summary>A chart is shown as the table of its store's records.</summary>
    public partial class CartesianChart : Component
    {
        public Store GetStore()
        {
            return Controls.OfType<Store>().FirstOrDefault();
        }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            Store s = Controls.OfType<Store>().FirstOrDefault();
            if (s == null) return;
            writer.Write("<table class=\"x-chart\">");
            foreach (Dictionary<string, object> rec in s.Records)
                writer.Write("<tr>" + string.Concat(rec.Values.Select(v => "<td>" + HttpUtility.HtmlEncode(Convert.ToString(v)) + "</td>")) + "</tr>");
            writer.Write("</table>");
        }
    }

    public partial class JsHelper
    {
        public void Call(string function, params object[] args)
        {
            X.AddScript(function + "(" + string.Join(",", args.Select(a => JsonConvert.SerializeObject(a))) + ")");
        }
    }
}
