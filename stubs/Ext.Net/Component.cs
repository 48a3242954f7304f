// Ext.NET stand-in: the base of every control. Controls render plain HTML; a property set during a
// DirectEvent or DirectMethod marks the control changed, and the answer carries its new HTML.
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Ext.Net
{
    [ParseChildren(false), PersistChildren(true)]
    public abstract partial class Component : WebControl
    {
        private bool hidden;
        private string title;

        public bool Hidden
        {
            get { return hidden; }
            set { hidden = value; Changed(); }
        }

        public string Title
        {
            get { return title; }
            set { title = value; Changed(); }
        }

        private string html;

        public string Html
        {
            get { return html; }
            set { html = value; Changed(); }
        }
        public string Cls { get; set; }

        /// <summary>Records that this control is to be sent again in a DirectEvent answer.</summary>
        protected void Changed()
        {
            if (Page != null && X.IsAjaxRequest && !DirectResponse.Current.Changed.Contains(this))
                DirectResponse.Current.Changed.Add(this);
        }

        public void Show()
        {
            Hidden = false;
        }

        public void Hide()
        {
            Hidden = true;
        }

        /// <summary>Adds this component to the container's items (sent in the answer with the container).</summary>
        public void AddTo(Component container)
        {
            container.Items.Add(this);
        }

        /// <summary>Removes the item of that ID from this container.</summary>
        public void Remove(string id, bool destroy)
        {
            // The destroy argument is ignored in this stub, and the item is only taken out of the
            // server-side list. In Ext.NET, destroy decides whether the removed component is also
            // destroyed.
            Component c = Items.FirstOrDefault(i => i.ID == id);
            if (c != null) Items.Remove(c);
        }

        /// <summary>The posted value of this control, or null when the request did not post it.</summary>
        protected string PostedValue
        {
            get
            {
                HttpContext ctx = HttpContext.Current;
                if (ctx == null || ctx.Request.HttpMethod != "POST") return null;
                return ctx.Request.Form[UniqueID] ?? (UniqueID != ID ? ctx.Request.Form[ID] : null);
            }
        }

        /// <summary>Raises the named DirectEvent (e.g. "Click") of this control: a DirectEvent child of that name.</summary>
        public virtual void FireDirectEvent(string name, DirectEventArgs e)
        {
            DirectEvent de = Controls.OfType<DirectEvent>().FirstOrDefault(d => d.Name == name);
            if (de == null) throw new HttpException(400, ID + " has no DirectEvent " + name);
            de.Fire(this, e);
        }

        protected bool HasDirectEvent(string name)
        {
            return Controls.OfType<DirectEvent>().Any(d => d.Name == name);
        }

        protected override void Render(HtmlTextWriter writer)
        {
            writer.AddAttribute(HtmlTextWriterAttribute.Id, ClientID);
            writer.AddAttribute(HtmlTextWriterAttribute.Class, "x-" + GetType().Name.ToLowerInvariant() + (Cls != null ? " " + Cls : ""));
            if (Hidden) writer.AddStyleAttribute(HtmlTextWriterStyle.Display, "none");
            writer.RenderBeginTag(HtmlTextWriterTag.Div);
            if (!string.IsNullOrEmpty(Title))
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Class, "x-title");
                writer.RenderBeginTag(HtmlTextWriterTag.Div);
                writer.Write(Title);
                writer.RenderEndTag();
            }
            if (Html != null) writer.Write(Html);
            RenderContents(writer);
            writer.RenderEndTag();
        }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            RenderChildren(writer);
        }
    }

    /// <summary>Panels, forms, windows and other boxes: their markup children are their items.</summary>
    public partial class Container : Component { }
    public partial class Panel : Container
    {
        public void Close()
        {
            Hide();
        }
    }
    public partial class FormPanel : Panel
    {
        /// <summary>Sets each field whose ID (or Name) is a property of the object.</summary>
        public void SetValues(object values)
        {
            foreach (System.ComponentModel.PropertyDescriptor p in System.ComponentModel.TypeDescriptor.GetProperties(values))
            {
                object v = p.GetValue(values);
                foreach (Field f in Fields(this).Where(f => f.ID == p.Name || f.Name == p.Name))
                {
                    if (f is TextField) ((TextField)f).Value = v;
                    else if (f is ComboBox) ((ComboBox)f).Value = v;
                    else if (f is DateField) ((DateField)f).SetValue(v);
                    else if (f is Checkbox) ((Checkbox)f).Checked = v != null && (v.ToString() == "1" || v.ToString().ToLower() == "true");
                }
            }
        }

        /// <summary>Empties every field of the form.</summary>
        public void Reset()
        {
            Reset(true);
        }

        /// <summary>Empties every field of the form.</summary>
        public void Reset(bool all)
        {
            foreach (Field f in Fields(this))
            {
                if (f is TextField) ((TextField)f).Text = "";
                else if (f is ComboBox) ((ComboBox)f).Clear();
                else if (f is DateField) ((DateField)f).SetValue(null);
                else if (f is Checkbox) ((Checkbox)f).Checked = false;
            }
        }

        private static System.Collections.Generic.IEnumerable<Field> Fields(Control c)
        {
            foreach (Control child in c.Controls)
            {
                if (child is Field) yield return (Field)child;
                foreach (Field f in Fields(child)) yield return f;
            }
        }
    }
    public partial class Window : Panel { }
    public partial class Viewport : Container { }
    public partial class FieldSet : Panel { }

    /// <summary>Client tasks: &lt;ID&gt;.startTask(taskId) raises this manager's DirectEvent "Update" every Interval ms until &lt;ID&gt;.stopTask(taskId).</summary>
    public partial class TaskManager : Component
    {
        public int Interval { get; set; } = 1000;

        protected override void Render(HtmlTextWriter writer)
        {
            writer.Write("<script>var " + ClientID + "={t:{},startTask:function(id){clearInterval(this.t[id]);this.t[id]=setInterval(function(){Ext.net.directEvent('"
                + ID + "','Update');}," + Interval + ");},stopTask:function(id){clearInterval(this.t[id]);}};</script>");
        }
    }

    /// <summary>Sends the page's client script; the rest happens in DirectRequestModule.</summary>
    public partial class ResourceManager : Component
    {
        /// <summary>
        /// Writes nothing in this stub, unlike Ext.NET, whose ResourceManager renders the script
        /// and style includes that the page's controls need.
        /// </summary>
        protected override void Render(HtmlTextWriter writer) { }
    }

    public abstract partial class Field : Component
    {
        public string FieldLabel { get; set; }
        public string Name { get; set; }
        public bool AllowBlank { get; set; } = true;
        public bool ReadOnly { get; set; }

        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            if (X.IsAjaxRequest) LoadPosted(Name != null ? HttpContext.Current.Request.Form[Name] ?? PostedValue : PostedValue);
        }

        /// <summary>Takes the value the request posted for this field.</summary>
        protected abstract void LoadPosted(string value);

        protected override void RenderContents(HtmlTextWriter writer)
        {
            if (!string.IsNullOrEmpty(FieldLabel))
            {
                writer.AddAttribute(HtmlTextWriterAttribute.For, ClientID + "_input");
                writer.RenderBeginTag(HtmlTextWriterTag.Label);
                writer.WriteEncodedText(FieldLabel);
                writer.RenderEndTag();
            }
            RenderInput(writer);
        }

        protected abstract void RenderInput(HtmlTextWriter writer);

        protected void AddInputAttributes(HtmlTextWriter writer)
        {
            writer.AddAttribute(HtmlTextWriterAttribute.Id, ClientID + "_input");
            writer.AddAttribute(HtmlTextWriterAttribute.Name, Name ?? UniqueID);
            if (ReadOnly) writer.AddAttribute(HtmlTextWriterAttribute.ReadOnly, "readonly");
            if (Name != null) writer.AddAttribute("data-name", Name);
            foreach (string key in Attributes.Keys) writer.AddAttribute(key, Attributes[key]);
        }
    }

    public partial class TextField : Field
    {
        private string text = "";

        public virtual string Text
        {
            get { return text; }
            set { text = value ?? ""; Changed(); }
        }

        public object Value
        {
            get { return Text; }
            set { Text = value == null ? "" : value.ToString(); }
        }

        public string InputType { get; set; }
        public string EmptyText { get; set; }

        public void SetValue(object value)
        {
            Value = value;
        }

        protected override void LoadPosted(string value)
        {
            if (value != null) text = value;
        }

        protected override void RenderInput(HtmlTextWriter writer)
        {
            AddInputAttributes(writer);
            writer.AddAttribute(HtmlTextWriterAttribute.Type, string.Equals(InputType, "Password", StringComparison.OrdinalIgnoreCase) ? "password" : "text");
            if (Attributes["value"] == null) writer.AddAttribute(HtmlTextWriterAttribute.Value, Text);
            if (EmptyText != null) writer.AddAttribute("placeholder", EmptyText);
            writer.RenderBeginTag(HtmlTextWriterTag.Input);
            writer.RenderEndTag();
        }
    }

    public partial class TextArea : TextField
    {
        protected override void RenderInput(HtmlTextWriter writer)
        {
            AddInputAttributes(writer);
            writer.RenderBeginTag(HtmlTextWriterTag.Textarea);
            writer.WriteEncodedText(Text);
            writer.RenderEndTag();
        }
    }

    public partial class Checkbox : Field
    {
        private bool isChecked;

        public bool Checked
        {
            get { return isChecked; }
            set { isChecked = value; Changed(); }
        }

        public string BoxLabel { get; set; }

        protected override void LoadPosted(string value)
        {
            isChecked = value != null && value != "false" && value != "0";
        }

        protected override void RenderInput(HtmlTextWriter writer)
        {
            AddInputAttributes(writer);
            writer.AddAttribute(HtmlTextWriterAttribute.Type, "checkbox");
            writer.AddAttribute(HtmlTextWriterAttribute.Value, "true");
            if (Checked) writer.AddAttribute(HtmlTextWriterAttribute.Checked, "checked");
            writer.RenderBeginTag(HtmlTextWriterTag.Input);
            writer.RenderEndTag();
            if (BoxLabel != null) writer.WriteEncodedText(BoxLabel);
        }
    }

    public partial class SelectBox : ComboBox { }

    public partial class ListItem : Control
    {
        private string text;
        private string value;

        /// <summary>The list field whose selected item this is: setting Text or Value sends the field again.</summary>
        internal ComboBox Owner;

        public string Text
        {
            get { return text; }
            set { text = value; if (Owner != null) Owner.UpdateSelectedItems(); }
        }

        public string Value
        {
            get { return value ?? Text; }
            set { this.value = value; if (Owner != null) Owner.UpdateSelectedItems(); }
        }

        public int Index { get; set; } = -1;

        public ListItem() { }

        public ListItem(string text) { this.text = text; }

        public ListItem(string text, string value)
        {
            this.text = text;
            this.value = value;
        }
    }

    public partial class ListItemCollection : System.Collections.Generic.List<ListItem> { }

    /// <summary>A button; OnDirectClick (or DirectEvent "Click") runs on the server, Handler is client script.</summary>
    public partial class Button : Component
    {
        private string text;

        public string Text
        {
            get { return text; }
            set { text = value; Changed(); }
        }

        public string Handler { get; set; }

        public event DirectEventHandler DirectClick;

        /// <summary>The server click (OnClick): raised by the same request as a DirectEvent Click.</summary>
        public event EventHandler Click;

        public override void FireDirectEvent(string name, DirectEventArgs e)
        {
            if (name == "Click" && DirectClick != null && !HasDirectEvent(name)) DirectClick(this, e);
            else if (name == "Click" && Click != null && !HasDirectEvent(name)) Click(this, e);
            else base.FireDirectEvent(name, e);
        }
    }
}
