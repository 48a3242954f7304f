// Ext.NET stand-in: form fields beyond the text field.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Web.UI;

namespace Ext.Net
{
    public partial class TextField
    {
        public string Regex { get; set; }
        public string RegexText { get; set; }
        public int MaxLength { get; set; }
    }

    public partial class Hidden : TextField
    {
        protected override void Render(HtmlTextWriter writer)
        {
            writer.AddAttribute(HtmlTextWriterAttribute.Id, ClientID);
            writer.AddAttribute(HtmlTextWriterAttribute.Name, UniqueID);
            writer.AddAttribute(HtmlTextWriterAttribute.Type, "hidden");
            writer.AddAttribute(HtmlTextWriterAttribute.Value, Text);
            writer.RenderBeginTag(HtmlTextWriterTag.Input);
            writer.RenderEndTag();
        }
    }

    /// <summary>Shows its value; it is posted too, as Ext forms do for their display fields.</summary>
    public partial class DisplayField : TextField
    {
        protected override void RenderInput(HtmlTextWriter writer)
        {
            writer.AddAttribute(HtmlTextWriterAttribute.Id, ClientID + "_input");
            writer.RenderBeginTag(HtmlTextWriterTag.Span);
            writer.Write(Text);
            writer.RenderEndTag();
            // the shown value goes back with the form, as the page reads it in later requests
            writer.AddAttribute(HtmlTextWriterAttribute.Type, "hidden");
            writer.AddAttribute(HtmlTextWriterAttribute.Name, UniqueID);
            writer.AddAttribute(HtmlTextWriterAttribute.Value, Text);
            writer.RenderBeginTag(HtmlTextWriterTag.Input);
            writer.RenderEndTag();
        }
    }

    public partial class HtmlEditor : TextArea { }

    public partial class DropDownField : TextField
    {
        private string underlying = "";

        /// <summary>The chosen value behind the shown text; posted as &lt;ID&gt;_value.</summary>
        public string UnderlyingValue
        {
            get { return underlying; }
            set { underlying = value ?? ""; Changed(); }
        }

        /// <summary>Sets the value behind the field and the text shown for it.</summary>
        public void SetValue(string value, string text)
        {
            UnderlyingValue = value;
            Text = text;
        }

        protected override void LoadPosted(string value)
        {
            base.LoadPosted(value);
            string v = System.Web.HttpContext.Current.Request.Form[UniqueID + "_value"];
            if (v != null) underlying = v;
        }

        protected override void RenderInput(HtmlTextWriter writer)
        {
            base.RenderInput(writer);
            writer.AddAttribute(HtmlTextWriterAttribute.Name, UniqueID + "_value");
            writer.AddAttribute(HtmlTextWriterAttribute.Type, "hidden");
            writer.AddAttribute(HtmlTextWriterAttribute.Value, underlying);
            writer.RenderBeginTag(HtmlTextWriterTag.Input);
            writer.RenderEndTag();
            RenderChildren(writer);
        }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            if (!string.IsNullOrEmpty(FieldLabel)) writer.Write("<label>" + System.Web.HttpUtility.HtmlEncode(FieldLabel) + "</label>");
            RenderInput(writer);
        }
    }

    public partial class NumberField : TextField
    {
        public double MinValue { get; set; }
        public double MaxValue { get; set; }
        public int DecimalPrecision { get; set; }

        public void Clear()
        {
            Text = "";
        }

        public double Number
        {
            get { double d; return double.TryParse(Text, NumberStyles.Any, CultureInfo.InvariantCulture, out d) ? d : 0; }
            set { Text = value.ToString(CultureInfo.InvariantCulture); }
        }

        /// <summary>The number, or null when the field is empty.</summary>
        public new object Value
        {
            get { return Text.Trim().Length == 0 ? null : (object)Number; }
            set { Text = value == null ? "" : Convert.ToString(value, CultureInfo.InvariantCulture); }
        }
    }

    public partial class DateField : Field
    {
        private DateTime? date;
        public string Format { get; set; }

        public object Value
        {
            get { return date; }
            set { SetValue(value); }
        }

        public DateTime SelectedDate
        {
            get { return date ?? DateTime.MinValue; }
            set { SetValue(value); }
        }

        public bool IsEmpty
        {
            get { return date == null; }
        }

        /// <summary>The date in the field's format. An unset date reads as DateTime.MinValue ("0001-01-01"), which the pages' list
        /// loaders parse and take for no limit; a form's DirectEvent or DirectMethod reads the empty text posted, which its checks test.</summary>
        public string Text
        {
            get { return date.HasValue || !X.IsAjaxRequest || (System.Web.HttpContext.Current.Request.Form["__DirectEvent"] ?? "").EndsWith(".Read") ? SelectedDate.ToString(string.IsNullOrEmpty(Format) ? "yyyy-MM-dd" : Format.Contains("yy") ? Format : Format.Replace("Y", "yyyy").Replace("m", "MM").Replace("d", "dd")) : ""; }
            set { SetValue(value); }
        }

        public void SetValue(object value)
        {
            DateTime d;
            if (value is DateTime) date = (DateTime)value;
            else date = value != null && DateTime.TryParse(value.ToString(), out d) ? d : (DateTime?)null;
            Changed();
        }

        protected override void LoadPosted(string value)
        {
            DateTime d;
            if (value != null) date = DateTime.TryParse(value, out d) ? d : (DateTime?)null;
        }

        protected override void RenderInput(HtmlTextWriter writer)
        {
            AddInputAttributes(writer);
            writer.AddAttribute(HtmlTextWriterAttribute.Type, "date");
            writer.AddAttribute(HtmlTextWriterAttribute.Value, date.HasValue ? date.Value.ToString("yyyy-MM-dd") : "");
            writer.RenderBeginTag(HtmlTextWriterTag.Input);
            writer.RenderEndTag();
        }
    }

    public partial class TimeField : Field
    {
        private TimeSpan time;

        public TimeSpan SelectedTime
        {
            get { return time; }
            set { time = value; Changed(); }
        }

        public object Value
        {
            get { return time; }
            set { TimeSpan t; if (value is TimeSpan) SelectedTime = (TimeSpan)value; else if (value != null && TimeSpan.TryParse(value.ToString(), out t)) SelectedTime = t; }
        }

        protected override void LoadPosted(string value)
        {
            TimeSpan t;
            if (value != null && TimeSpan.TryParse(value, out t)) time = t;
        }

        protected override void RenderInput(HtmlTextWriter writer)
        {
            AddInputAttributes(writer);
            writer.AddAttribute(HtmlTextWriterAttribute.Type, "time");
            writer.AddAttribute(HtmlTextWriterAttribute.Value, time.ToString(@"hh\:mm"));
            writer.RenderBeginTag(HtmlTextWriterTag.Input);
            writer.RenderEndTag();
        }
    }

    public partial class Checkbox
    {
        public string InputValue { get; set; }

        public void SetValue(bool value)
        {
            Checked = value;
        }
    }

    public partial class Radio : Checkbox { }

    /// <summary>Radios in a group; the posted value of the group is the ID of the checked radio.</summary>
    public partial class RadioGroup : Field
    {
        public List<Radio> CheckedItems
        {
            get { return Controls.OfType<Radio>().Where(r => r.Checked).ToList(); }
        }

        protected override void LoadPosted(string value)
        {
            if (value == null) return;
            foreach (Radio r in Controls.OfType<Radio>()) r.Checked = r.ID == value;
        }

        protected override void RenderInput(HtmlTextWriter writer)
        {
            foreach (Radio r in Controls.OfType<Radio>())
            {
                writer.Write("<label><input type=\"radio\" name=\"" + UniqueID + "\" value=\"" + r.ID + "\"" + (r.Checked ? " checked=\"checked\"" : "") + " />" + System.Web.HttpUtility.HtmlEncode(r.BoxLabel) + "</label>");
            }
        }
    }

    /// <summary>A list field: options are ListItem children, Items set in code, or the records of its Store (DisplayField/ValueField).</summary>
    public partial class ComboBox : Field
    {
        public ListItemCollection Items { get; } = new ListItemCollection();
        public SelectedListItemCollection SelectedItems { get; } = new SelectedListItemCollection();
        public string DisplayField { get; set; }
        public string ValueField { get; set; }
        public bool Editable { get; set; }
        public DataLoadMode QueryMode { get; set; }
        public string EmptyText { get; set; }

        /// <summary>Stores added in code (a markup store is a child control).</summary>
        public StoreCollection Store { get; } = new StoreCollection();

        /// <summary>Selects the option of that value.</summary>
        public void Select(object value)
        {
            Value = value;
        }

        protected override void AddParsedSubObject(object obj)
        {
            if (obj is ListItem) Items.Add((ListItem)obj);
            else base.AddParsedSubObject(obj);
        }

        /// <summary>The store of another control that this field lists.</summary>
        public string StoreID { get; set; }

        public Store GetStore()
        {
            return Controls.OfType<Store>().FirstOrDefault() ?? Store.FirstOrDefault() ?? (StoreID != null && Page != null ? DirectRequestModule.Find(Page, StoreID) as Store : null);
        }

        private IEnumerable<ListItem> Options
        {
            get
            {
                Store s = GetStore();
                if (s == null || DisplayField == null) return Items;
                return Items.Concat(s.Records.Select(r => new ListItem(Convert.ToString(r.ContainsKey(DisplayField) ? r[DisplayField] : null),
                    Convert.ToString(r.ContainsKey(ValueField ?? DisplayField) ? r[ValueField ?? DisplayField] : null))));
            }
        }

        /// <summary>The first selected item; setting its Text or Value selects.</summary>
        public ListItem SelectedItem
        {
            get
            {
                if (SelectedItems.Count == 0) SelectedItems.Add(new ListItem());
                ListItem first = SelectedItems[0];
                if (first.Owner == null && first.Value != null && first.Text == first.Value && GetStore() != null)
                {
                    // only the value was posted: the text comes from the list's data
                    GetStore().EnsureRead();
                    ListItem known = Options.FirstOrDefault(o => o.Value == first.Value);
                    if (known != null) first.Text = known.Text;
                }
                first.Owner = this;
                return SelectedItems[0];
            }
        }

        public object Value
        {
            get { return SelectedItems.Count == 0 ? null : SelectedItems[0].Value; }
            set { SelectedItems.Clear(); if (value != null) SelectedItems.Add(new ListItem(null, value.ToString())); Changed(); }
        }

        public string Text
        {
            get { return SelectedItems.Count == 0 ? "" : SelectedItems[0].Text; }
            // text set where no value was chosen: the choice is that text (a value the list may not offer)
            set { if (SelectedItems.Count > 0 && SelectedItems[0].Value == "") SelectedItems.Clear(); SelectedItem.Text = value; }
        }

        public void SetValue(object value)
        {
            Value = value;
        }

        public void InsertItem(int index, string text, object value)
        {
            Items.Insert(Math.Min(index, Items.Count), new ListItem(text, Convert.ToString(value)));
            Changed();
        }

        public void UpdateSelectedItems()
        {
            Changed();
        }

        public void Clear()
        {
            SelectedItems.Clear();
            Changed();
        }

        /// <summary>Posted values: the selected values, comma separated; an empty value posted leaves the value "".</summary>
        protected override void LoadPosted(string value)
        {
            if (value == null) return;
            SelectedItems.Clear();
            if (value == "") SelectedItems.Add(new ListItem("", ""));
            foreach (string v in value.Split(',').Where(v => v.Length > 0))
            {
                ListItem known = Options.FirstOrDefault(o => o.Value == v);
                string text = System.Web.HttpContext.Current.Request.Form[UniqueID + "_text"];
                SelectedItems.Add(new ListItem(known != null ? known.Text : !string.IsNullOrEmpty(text) && !value.Contains(",") ? text : v, v));
            }
        }

        /// <summary>An option is chosen by its value, or by its text when the choice was given a text only (SetDeviceById).</summary>
        private bool IsSelected(ListItem item)
        {
            return SelectedItems.Any(s => Chooses(s, item));
        }

        private static bool Chooses(ListItem chosen, ListItem item)
        {
            return chosen.Value == item.Value || ((chosen.Value == null || chosen.Value == chosen.Text) && chosen.Text != null && chosen.Text == item.Text);
        }

        protected override void RenderInput(HtmlTextWriter writer)
        {
            // the shown text of the choice is posted too, as <ID>_text, for options of a store the request does not read
            if (GetType() == typeof(ComboBox) || GetType() == typeof(SelectBox))
            {
                ListItem shown = Options.FirstOrDefault(IsSelected);
                writer.Write("<input type=\"hidden\" name=\"" + UniqueID + "_text\" value=\"" + System.Web.HttpUtility.HtmlAttributeEncode(shown != null ? shown.Text : "") + "\" />");
                string sync = "this.form.elements['" + UniqueID + "_text'].value=this.selectedIndex<0?'':this.options[this.selectedIndex].text;";
                if (Attributes["onchange"] == null || !Attributes["onchange"].StartsWith(sync)) Attributes["onchange"] = sync + Attributes["onchange"];
            }
            // sent again with a changed container, a list whose options this request did not read keeps those the client holds
            if (X.IsAjaxRequest && !Options.Any() && !DirectResponse.Current.Changed.Contains(this)) writer.AddAttribute("data-keep-options", "1");
            AddInputAttributes(writer);
            writer.RenderBeginTag(HtmlTextWriterTag.Select);
            writer.Write("<option value=\"\"></option>");
            foreach (ListItem item in Options)
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Value, item.Value ?? "");
                if (IsSelected(item)) writer.AddAttribute(HtmlTextWriterAttribute.Selected, "selected");
                writer.RenderBeginTag(HtmlTextWriterTag.Option);
                writer.WriteEncodedText(item.Text ?? "");
                writer.RenderEndTag();
            }
            // a selected value that no option offers (set in code, or an option the page added) stays shown
            foreach (ListItem s in SelectedItems.Where(s => !string.IsNullOrEmpty(s.Value ?? s.Text) && !Options.Any(o => Chooses(s, o))))
                writer.Write("<option value=\"" + System.Web.HttpUtility.HtmlAttributeEncode(s.Value ?? s.Text) + "\" selected=\"selected\">" + System.Web.HttpUtility.HtmlEncode(s.Text ?? s.Value) + "</option>");
            writer.RenderEndTag();
        }
    }

    /// <summary>Offers its Items and its SelectedItems in one multiple list, the selected ones chosen.</summary>
    public partial class ItemSelector : ComboBox
    {
        public new void Render() { Changed(); }

        protected override void RenderInput(HtmlTextWriter writer)
        {
            AddInputAttributes(writer);
            writer.AddAttribute("multiple", "multiple");
            writer.RenderBeginTag(HtmlTextWriterTag.Select);
            foreach (ListItem item in SelectedItems.Concat(Items.Where(i => !SelectedItems.Any(s => s.Value == i.Value))))
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Value, item.Value ?? "");
                if (SelectedItems.Contains(item)) writer.AddAttribute(HtmlTextWriterAttribute.Selected, "selected");
                writer.RenderBeginTag(HtmlTextWriterTag.Option);
                writer.WriteEncodedText(item.Text ?? "");
                writer.RenderEndTag();
            }
            writer.RenderEndTag();
        }
    }

    public partial class MultiCombo : ComboBox { }
}

namespace Ext.Net
{
    public partial class RemoteValidationEventArgs : EventArgs
    {
        public bool Success { get; set; }
        public string ErrorMessage { get; set; }
    }

    public delegate void RemoteValidationEventHandler(object sender, RemoteValidationEventArgs e);

    /// <summary>Remote validation (markup OnRemoteValidation): request __DirectEvent=&lt;FieldID&gt;.RemoteValidation; the answer adds valid and message.</summary>
    public partial class TextField
    {
        public bool IsRemoteValidation { get; set; }
        public event RemoteValidationEventHandler RemoteValidation;

        public override void FireDirectEvent(string name, DirectEventArgs e)
        {
            if (name != "RemoteValidation" || RemoteValidation == null)
            {
                base.FireDirectEvent(name, e);
                return;
            }
            RemoteValidationEventArgs args = new RemoteValidationEventArgs();
            RemoteValidation(this, args);
            DirectResponse.Current.Extra["valid"] = args.Success;
            DirectResponse.Current.Extra["message"] = args.ErrorMessage;
        }
    }
}
