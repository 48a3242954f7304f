// Ext.NET stand-in: stores and grids. A grid renders its store's records as a table.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Ext.Net
{
    public partial class ColumnBase : Control
    {
        protected override void AddParsedSubObject(object obj)
        {
            if (obj is ColumnBase) Columns.Add((ColumnBase)obj);
            else base.AddParsedSubObject(obj);
        }

        public string Text { get; set; }
        public string DataIndex { get; set; }
        public bool Hidden { get; set; }
        public Unit Width { get; set; }
    }

    public partial class Column : ColumnBase { }

    public partial class ColumnCollection : List<ColumnBase> { }

    public partial class ColumnModel
    {
        public ColumnCollection Columns { get; } = new ColumnCollection();
    }

    public partial class ModelField : Control
    {
        public string Name { get; set; }
    }

    /// <summary>The stores' base: holds the DataSource that DataBind reads.</summary>
    public partial class StoreBase : Component
    {
        public object DataSource { get; set; }
    }

    /// <summary>The store as pages name it when they cast to the base type.</summary>
    public partial class AbstractStore : StoreBase
    {
        /// <summary>
        /// In this stub Reload works only when the object is a Store, and any other AbstractStore
        /// throws an InvalidCastException at the cast, whereas in Ext.NET Reload is a member of
        /// AbstractStore itself.
        /// </summary>
        public void Reload()
        {
            ((Store)this).Reload();
        }
    }

    /// <summary>Holds records; DataBind reads DataSource (DataTable, list of objects or dictionaries).</summary>
    public partial class Store : AbstractStore
    {
        public List<Dictionary<string, object>> Records { get; } = new List<Dictionary<string, object>>();
        public List<ModelField> Fields { get; } = new List<ModelField>();

        protected override void AddParsedSubObject(object obj)
        {
            if (obj is ModelField) Fields.Add((ModelField)obj);
            else
            {
                if (obj is Model) Model.Add((Model)obj);
                base.AddParsedSubObject(obj);
            }
        }

        public override void DataBind()
        {
            Bind();
            Changed();
            if (Parent is Component) ((Component)Parent).MarkChanged();
        }

        private void Bind()
        {
            Records.Clear();
            IEnumerable rows = DataSource is DataSet ? ((DataSet)DataSource).Tables[0].Rows : DataSource is DataTable ? ((DataTable)DataSource).Rows : DataSource as IEnumerable;
            if (rows != null) foreach (object row in rows) Records.Add(ToRecord(row));
        }

        private Dictionary<string, object> ToRecord(object row)
        {
            Dictionary<string, object> rec = new Dictionary<string, object>();
            object[] values = row as object[];
            if (values != null)
            {
                // rows given as arrays fill the store's fields by position
                List<ModelField> fields = Fields.Concat(Model.SelectMany(m => m.Fields)).ToList();
                for (int i = 0; i < values.Length && i < fields.Count; i++) rec[fields[i].Name] = values[i];
                return rec;
            }
            DataRow dr = row as DataRow;
            if (dr != null)
            {
                foreach (DataColumn c in dr.Table.Columns) rec[c.ColumnName] = dr[c] == DBNull.Value ? null : dr[c];
                return rec;
            }
            IDictionary dict = row as IDictionary;
            if (dict != null)
            {
                foreach (DictionaryEntry e in dict) rec[e.Key.ToString()] = e.Value;
                return rec;
            }
            foreach (PropertyDescriptor p in TypeDescriptor.GetProperties(row)) rec[p.Name] = p.GetValue(row);
            return rec;
        }

        /// <summary>An ordinary page load reads the store's data, as an auto-loading store does, and binds a DataSource set without DataBind
        /// (during a DirectEvent too, for an owner that is sent again).</summary>
        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            if (Records.Count > 0) return;
            if (X.IsAjaxRequest)
            {
                if (DataSource != null) Bind();
                // a list field sent again keeps its options, as the client's store still holds them
                else if (AutoLoad && ReadData != null && Parent is ComboBox && DirectResponse.Current.Changed.Any(c => c == Parent || IsIn(Parent, c)))
                    ReadData(this, new StoreReadDataEventArgs { Limit = PageSize > 0 ? PageSize : int.MaxValue, Page = 1 });
                return;
            }
            if (AutoLoad && ReadData != null) ReadData(this, new StoreReadDataEventArgs { Limit = PageSize > 0 ? PageSize : int.MaxValue, Page = 1 });
            if (Records.Count == 0 && DataSource != null) DataBind();
        }

        private static bool IsIn(Control c, Control outer)
        {
            for (Control p = c.Parent; p != null; p = p.Parent) if (p == outer) return true;
            return false;
        }

        protected override void Render(HtmlTextWriter writer) { }
    }

    public partial class GridPanel : Panel
    {
        public ColumnModel ColumnModel { get; } = new ColumnModel();
        /// <summary>The grid's store (the first; a grid built in code adds one).</summary>
        public StoreCollection Store { get; } = new StoreCollection();
        public List<GridView> View { get; } = new List<GridView>();
        public bool ForceFit { get; set; }

        public Store GetStore()
        {
            return Store.FirstOrDefault();
        }

        public void Reload()
        {
            if (GetStore() != null) GetStore().Reload();
        }

        partial void ParsedSubObject(object obj);

        protected override void AddParsedSubObject(object obj)
        {
            ParsedSubObject(obj);
            if (obj is ColumnBase) ColumnModel.Columns.Add((ColumnBase)obj);
            else
            {
                if (obj is Store) Store.Add((Store)obj);
                base.AddParsedSubObject(obj);
            }
        }

        /// <summary>
        /// This stub writes the grid as a plain HTML table on the server: a header row of the
        /// visible leaf columns, then one row per store record carrying the record as JSON in
        /// data-record. Ext.NET instead sends a script configuration, and the browser builds the
        /// grid from it.
        /// </summary>
        protected override void RenderContents(HtmlTextWriter writer)
        {
            base.RenderContents(writer);
            writer.RenderBeginTag(HtmlTextWriterTag.Table);
            writer.RenderBeginTag(HtmlTextWriterTag.Tr);
            List<ColumnBase> cols = ColumnModel.Columns.SelectMany(c => c.Columns.Count > 0 ? c.Columns : new List<ColumnBase> { c }).Where(c => !c.Hidden).ToList();
            foreach (ColumnBase c in cols)
            {
                writer.RenderBeginTag(HtmlTextWriterTag.Th);
                writer.WriteEncodedText(c.Text ?? "");
                writer.RenderEndTag();
            }
            writer.RenderEndTag();
            int index = 0;
            if (GetStore() != null)
                foreach (Dictionary<string, object> rec in GetStore().Records)
                {
                    writer.AddAttribute("data-record", JSON.Serialize(rec));
                    object id;
                    string idProperty = GetStore().Model.Select(m => m.IDProperty).FirstOrDefault();
                    string recordId = idProperty != null && rec.TryGetValue(idProperty, out id) ? Convert.ToString(id) : null;
                    RowSelectionModel rows = GetSelectionModel() as RowSelectionModel;
                    if (GetSelectionModel() != null && ((recordId != null && GetSelectionModel().ServerSelected.Contains(recordId)) || (rows != null && rows.IsSelected(recordId, index))))
                        writer.AddAttribute(HtmlTextWriterAttribute.Class, "x-selected");
                    index++;
                    writer.RenderBeginTag(HtmlTextWriterTag.Tr);
                    foreach (ColumnBase c in cols)
                    {
                        object v;
                        writer.RenderBeginTag(HtmlTextWriterTag.Td);
                        if (c.DataIndex != null && rec.TryGetValue(c.DataIndex, out v) && v != null) writer.WriteEncodedText(Convert.ToString(v));
                        CommandColumn cc = c as CommandColumn;
                        if (cc != null)
                            foreach (var g in cc.Commands.Select(g => new { g, cc.Listeners.Command.Fn }).Concat(cc.GroupCommands.Select(g => new { g, cc.Listeners.GroupCommand.Fn })).Where(x => x.Fn != null))
                                writer.Write("<button type=\"button\" title=\"" + HttpUtility.HtmlAttributeEncode(g.g.ToolTip.Text) + "\" onclick=\"" + HttpUtility.HtmlAttributeEncode(g.Fn
                                    + "(this,'" + g.g.CommandName + "',{data:JSON.parse(this.closest('tr').dataset.record)})") + "\">" + HttpUtility.HtmlEncode(g.g.Text ?? g.g.ToolTip.Title) + "</button>");
                        writer.RenderEndTag();
                    }
                    writer.RenderEndTag();
                }
            writer.RenderEndTag();
        }
    }
}
