// Ext.NET stand-in: containers, buttons, toolbars, menus, tabs, portal and other boxes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;

namespace Ext.Net
{
    /// <summary>The Items of a container: components held as its child controls.</summary>
    public partial class ItemsCollection : IEnumerable<Component>
    {
        private readonly Component owner;

        public ItemsCollection(Component owner)
        {
            this.owner = owner;
        }

        private List<Component> List
        {
            get { return owner.Controls.OfType<Component>().ToList(); }
        }

        public void Add(Component c)
        {
            owner.Controls.Add(c);
            owner.MarkChanged();
        }

        public void AddRange(IEnumerable<Component> items)
        {
            foreach (Component c in items) Add(c);
        }

        public void Insert(int index, Component c)
        {
            owner.Controls.AddAt(Math.Min(index, owner.Controls.Count), c);
            owner.MarkChanged();
        }

        public void Clear()
        {
            foreach (Component c in List) owner.Controls.Remove(c);
            owner.MarkChanged();
        }

        public void Remove(Component c)
        {
            owner.Controls.Remove(c);
            owner.MarkChanged();
        }

        public int Count
        {
            get { return List.Count; }
        }

        public Component this[int index]
        {
            get { return List[index]; }
        }

        public IEnumerator<Component> GetEnumerator()
        {
            return List.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public partial class Component
    {
        private ItemsCollection items;
        private ComponentListeners listeners;

        public ItemsCollection Items
        {
            get { return items ?? (items = new ItemsCollection(this)); }
        }

        public ComponentListeners Listeners
        {
            get { return listeners ?? (listeners = new ComponentListeners()); }
        }

        public Icon Icon { get; set; }
        public string IconCls { get; set; }
        public string Region { get; set; }
        public bool Frame { get; set; }
        public string MarginSpec { get; set; }
        public string IconPath { get; set; }
        public bool Header { get; set; } = true;
        public bool Collapsed { get; set; }
        public bool Closable { get; set; }
        public bool Draggable { get; set; }
        public bool Resizable { get; set; }
        private bool disabled;

        /// <summary>Set in a DirectEvent, the control is sent again.</summary>
        public bool Disabled
        {
            get { return disabled; }
            set { disabled = value; Changed(); }
        }
        public string ToolTip { get; set; }
        public ComponentLoader Loader { get; set; } = new ComponentLoader();

        public void MarkChanged()
        {
            Changed();
        }

        public void Update() { Changed(); }
        public void UpdateContent() { Changed(); }
        public void UpdateLayout() { Changed(); }
        public void Render() { Changed(); }
        public void SetScrollY(int y) { X.AddScript("var s=document.getElementById('" + ClientID + "');if(s)s.scrollTop=" + y); }

        public void SetTitle(string title)
        {
            Title = title;
        }

        public void SetDisabled(bool disabled)
        {
            Disabled = disabled;
            Changed();
        }

        public void Disable()
        {
            SetDisabled(true);
        }

        public void Enable()
        {
            Enabled = true;
            SetDisabled(false);
        }

        private Control content;

        /// <summary>Controls placed in the body of a panel from code; its items (markup children, Items) are apart.</summary>
        public ControlCollection ContentControls
        {
            get { Changed(); if (content == null) Controls.Add(content = new Control()); return content.Controls; }
        }

        /// <summary>Listener scripts (Click, ItemClick ...) rendered as the element's event handlers.</summary>
        protected string ClientHandler(ComponentListener l, string args)
        {
            if (l == null) return null;
            if (!string.IsNullOrEmpty(l.Handler)) return "(function(" + args + "){" + ResolveTokens(l.Handler) + "})";
            if (!string.IsNullOrEmpty(l.Fn)) return l.Fn;
            return null;
        }

        /// <summary>#{DirectMethods} in client script names the DirectMethods of the page or of the enclosing user control.</summary>
        protected string ResolveTokens(string script)
        {
            if (script == null || !script.Contains("#{DirectMethods}")) return script;
            UserControl uc = NamingContainer as UserControl;
            return script.Replace("#{DirectMethods}", "App.direct" + (uc != null && uc.ID != null ? "." + uc.ID : ""));
        }
    }

    public partial class ComponentListener
    {
        public string Handler { get; set; }
        public string Fn { get; set; }
    }

    public partial class ComponentListeners
    {
        public ComponentListener Click { get; } = new ComponentListener();
        public ComponentListener ItemClick { get; } = new ComponentListener();
        public ComponentListener ItemDblClick { get; } = new ComponentListener();
        public ComponentListener Command { get; } = new ComponentListener();
        public ComponentListener GroupCommand { get; } = new ComponentListener();
        public ComponentListener Select { get; } = new ComponentListener();
        public ComponentListener Change { get; } = new ComponentListener();
        public ComponentListener CheckChange { get; } = new ComponentListener();
        public ComponentListener Drop { get; } = new ComponentListener();
    }

    public enum LoadMode { Frame, Html, Component }

    public partial class LoadMask
    {
        public bool ShowMask { get; set; }
    }

    /// <summary>Loads another page into a component: rendered as an iframe.</summary>
    public partial class ComponentLoader
    {
        public string Url { get; set; }
        public LoadMode Mode { get; set; }
        public bool DisableCaching { get; set; }
        /// <summary>LoadMode.Component: the DirectMethod that answers the component, called with Params.</summary>
        public string DirectMethod { get; set; }
        public ParameterCollection Params { get; } = new ParameterCollection();
        public LoadMask LoadMask { get; } = new LoadMask();

        /// <summary>The client configuration of a component built on the server: a tree's nodes, the items of a list,
        /// or the HTML of another component (a grid, with its stores bound).</summary>
        public static string ToConfig(object component)
        {
            TreePanel tree = component as TreePanel;
            if (tree != null) return tree.Root.ToJson();
            GridPanel grid = component as GridPanel;
            if (grid != null)
            {
                foreach (Store s in grid.Store.Where(s => s.Records.Count == 0 && s.DataSource != null)) s.DataBind();
                System.IO.StringWriter sw = new System.IO.StringWriter();
                grid.RenderControl(new HtmlTextWriter(sw));
                return sw.ToString();
            }
            return JSON.Serialize(((IEnumerable)component).OfType<Component>().Select(c => new { id = c.ID, text = c is Button ? ((Button)c).Text : null }));
        }
    }

    public partial class Component
    {
        /// <summary>The component's HTML (a grid's stores given a DataSource are bound first).</summary>
        public string ToConfig()
        {
            if (this is GridPanel) return ComponentLoader.ToConfig((GridPanel)this);
            System.IO.StringWriter sw = new System.IO.StringWriter();
            RenderControl(new HtmlTextWriter(sw));
            return sw.ToString();
        }
    }

    /// <summary>Layout regions of a border layout.</summary>
    public static class Region
    {
        public const string North = "north";
        public const string South = "south";
        public const string East = "east";
        public const string West = "west";
        public const string Center = "center";
    }

    public partial class Panel
    {
        public string BodyStyle { get; set; }

        /// <summary>Loads the page into the panel now (the answer sends the panel again with its frame).</summary>
        public void LoadContent(ComponentLoader loader)
        {
            Loader = loader;
            MarkChanged();
        }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            base.RenderContents(writer);
            // This stub ignores the loader's Mode, DisableCaching and LoadMask and always renders
            // any Url as a fixed 300px iframe; Ext.NET loads Html and Component modes into the
            // panel body rather than into a frame.
            if (Loader != null && Loader.Url != null)
                writer.Write("<iframe src=\"" + HttpUtility.HtmlAttributeEncode(Loader.Url.StartsWith("~") ? VirtualPathUtility.ToAbsolute(Loader.Url) : Loader.Url) + "\" style=\"width:100%;height:300px;border:0\"></iframe>");
        }
    }

    public partial class TabPanel : Panel { }
    public partial class TabCloseMenu : Component { }
    public partial class KeyMap : Component
    {
        /// <summary>
        /// Renders nothing, so no keys are bound in this stub, unlike Ext.NET, where a KeyMap sets
        /// up key handling on the client.
        /// </summary>
        protected override void Render(HtmlTextWriter writer) { }
    }
    public partial class Toolbar : Container { }
    public partial class PagingToolbar : Toolbar
    {
        public int PageSize { get; set; }
    }
    public partial class ToolbarSeparator : Component
    {
        protected override void Render(HtmlTextWriter writer) { writer.Write(" | "); }
    }
    public partial class ToolbarFill : Component
    {
        /// <summary>
        /// Renders nothing in this stub; in Ext.NET a toolbar fill takes up the free space and
        /// pushes the items after it to the right.
        /// </summary>
        protected override void Render(HtmlTextWriter writer) { }
    }
    public partial class ToolbarTextItem : Label { }

    public partial class StatusBarStatusConfig
    {
        public string Text { get; set; }
        public string IconCls { get; set; }
        public bool Clear2 { get; set; }
    }

    public partial class StatusBar : Toolbar
    {
        public string Text { get; set; }

        /// <summary>
        /// Only the text is taken here; IconCls is not applied, whereas Ext.NET's SetStatus also
        /// sets the status icon class.
        /// </summary>
        public void SetStatus(StatusBarStatusConfig config)
        {
            Text = config.Text;
            Changed();
        }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            base.RenderContents(writer);
            if (Text != null) writer.Write("<span class=\"x-status\">" + Text + "</span>");
        }
    }

    public partial class Label : Component
    {
        private string text;

        public string Text
        {
            get { return text; }
            set { text = value; Changed(); }
        }

        protected override void Render(HtmlTextWriter writer)
        {
            writer.AddAttribute(HtmlTextWriterAttribute.Id, ClientID);
            if (Hidden) writer.AddStyleAttribute(HtmlTextWriterStyle.Display, "none");
            writer.RenderBeginTag(HtmlTextWriterTag.Span);
            writer.Write(Html ?? HttpUtility.HtmlEncode(Text));
            writer.RenderEndTag();
        }
    }

    public partial class Badge : Label { }

    /// <summary>A link (markup: Text, NavigateUrl).</summary>
    public partial class Hyperlink : Component
    {
        public string Text { get; set; }
        public string NavigateUrl { get; set; }

        protected override void Render(HtmlTextWriter writer)
        {
            writer.AddAttribute(HtmlTextWriterAttribute.Id, ClientID);
            writer.AddAttribute(HtmlTextWriterAttribute.Href, NavigateUrl == null ? "#" : ResolveUrl(NavigateUrl));
            writer.RenderBeginTag(HtmlTextWriterTag.A);
            writer.WriteEncodedText(Text ?? "");
            writer.RenderEndTag();
        }
    }

    public enum ButtonScale { Small, Medium, Large }
    public enum IconAlign { Left, Top, Right, Bottom }
    public enum UI { Default, Primary, Info, Success, Warning, Danger }
    public enum ButtonTextAlign { Left, Center, Right }
    public enum AnchorPoint { Top, TopLeft, TopRight, Left, Right, Bottom, BottomLeft, BottomRight }
    public enum CalloutTrigger { Hover, Click, Focus }

    public partial class ToolTip : Component
    {
        /// <summary>
        /// Renders nothing, so no tip appears in this stub, unlike Ext.NET, which shows the tool
        /// tip on the client.
        /// </summary>
        protected override void Render(HtmlTextWriter writer) { }
    }

    public partial class Callout : Component
    {
        public AnchorPoint Alignment { get; set; }
        public CalloutTrigger Trigger { get; set; }

        protected override void Render(HtmlTextWriter writer) { }
    }

    /// <summary>A list that objects can be added to with collection-initializer syntax.</summary>
    public partial class ItemList<T> : List<T> { }

    public partial class Button
    {
        public ButtonScale Scale { get; set; }
        public IconAlign IconAlign { get; set; }
        public UI UI { get; set; }
        public ButtonTextAlign TextAlign { get; set; }
        public int RowSpan { get; set; }
        public int ColSpan { get; set; }
        public string Href { get; set; }
        public bool Pressed { get; set; }
        public bool EnableToggle { get; set; }
        public string ToggleGroup { get; set; }
        public ItemList<ToolTip> ToolTips { get; } = new ItemList<ToolTip>();
        public ItemList<Callout> Callouts { get; } = new ItemList<Callout>();
        public ItemList<MenuBase> Menu { get; } = new ItemList<MenuBase>();

        protected override void Render(HtmlTextWriter writer)
        {
            writer.AddAttribute(HtmlTextWriterAttribute.Id, ClientID);
            writer.AddAttribute(HtmlTextWriterAttribute.Type, "button");
            if (Hidden) writer.AddStyleAttribute(HtmlTextWriterStyle.Display, "none");
            if (Disabled || !Enabled) writer.AddAttribute(HtmlTextWriterAttribute.Disabled, "disabled");
            string click = ResolveTokens(Handler) ?? "";
            string listener = ClientHandler(listenersOrNull == null ? null : Listeners.Click, "item,e");
            if (listener != null) click += ";" + listener + "(this,{stopEvent:function(){}})";
            if (DirectClick != null || Click != null || HasDirectEvent("Click")) click += ";Ext.net.directEvent('" + ID + "','Click')";
            writer.AddAttribute(HtmlTextWriterAttribute.Onclick, click);
            writer.RenderBeginTag(HtmlTextWriterTag.Button);
            writer.Write(Text ?? "");
            writer.RenderEndTag();
            foreach (MenuBase m in Menu) m.RenderControl(writer);
        }

        private object listenersOrNull
        {
            get { return Listeners.Click.Handler ?? Listeners.Click.Fn; }
        }
    }

    public partial class ImageButton : Button
    {
        public string ImageUrl { get; set; }
    }

    public partial class SplitButton : Button { }
    public partial class CycleButton : SplitButton { }
    public partial class SegmentedButton : Container { }

    public partial class MenuBase : Container { }
    public partial class Menu : MenuBase { }

    public partial class MenuItem : Button { }

    public partial class CheckMenuItem : MenuItem
    {
        public bool Checked { get; set; }
    }

    public partial class MenuSeparator : ToolbarSeparator { }

    public partial class Portal : Panel { }

    public partial class PortalColumn : Container
    {
        public double ColumnWidth { get; set; }
    }

    public enum ToolType { Gear, Close, Refresh, Help, Plus, Minus, Search }

    public partial class Tool : Component
    {
        public ToolType Type { get; set; }
        public string Handler { get; set; }

        protected override void Render(HtmlTextWriter writer)
        {
            string click = Handler ?? ClientHandler(Listeners.Click, "e,toolEl,panel") + "(event,this,this.parentNode)";
            writer.Write("<button type=\"button\" class=\"x-tool-" + Type.ToString().ToLowerInvariant() + "\" onclick=\"" + HttpUtility.HtmlAttributeEncode(click) + "\">" + Type + "</button>");
        }
    }

    public partial class Portlet : Panel
    {
        public ItemList<Tool> Tools { get; } = new ItemList<Tool>();

        protected override void RenderContents(HtmlTextWriter writer)
        {
            foreach (Tool t in Tools) t.RenderControl(writer);
            base.RenderContents(writer);
        }
    }

    public partial class ResourceManager
    {
        /// <summary>
        /// Empty in this stub; Ext.NET registers the icon's CSS so that it can be used on the
        /// client.
        /// </summary>
        public void RegisterIcon(Icon icon) { }

        public void AddScript(string script)
        {
            X.AddScript(script);
        }

        public void AddScript(string format, params object[] args)
        {
            X.AddScript(string.Format(format, args));
        }
    }

    public partial class UserControlRendererConfig
    {
        public string UserControlPath { get; set; }
        public bool SingleControl { get; set; }
    }

    /// <summary>Loads a user control into the page during a DirectEvent; the answer carries its HTML.</summary>
    public static class UserControlRenderer
    {
        public static void Render(UserControlRendererConfig config)
        {
            Page page = (Page)HttpContext.Current.CurrentHandler;
            Control uc = page.LoadControl(config.UserControlPath);
            Control host = (Control)page.Form ?? page;
            host.Controls.Add(uc);
            foreach (Component c in uc.Controls.OfType<Component>()) c.MarkChanged();
        }
    }
}
