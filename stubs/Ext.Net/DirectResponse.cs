// Stand-in for the Ext.NET 2.x UI library (Ext.Net.dll), which no package registry serves.
// It is not Ext.NET: it holds only the members the site's pages call, written from those callers.
// Controls render plain HTML; DirectEvents, [DirectMethod] calls and store reads travel as the
// small POST forms documented in README.md and are answered with JSON.
using System;
using System.Collections.Generic;
using System.Text;
using System.Web;

namespace Ext.Net
{
    /// <summary>The effects queued during one request (messages, scripts, redirect, result).</summary>
    public partial class DirectResponse
    {
        public List<Dictionary<string, string>> Messages = new List<Dictionary<string, string>>();
        public StringBuilder Script = new StringBuilder();
        public string Redirect;
        public object Result;
        public List<Component> Changed = new List<Component>();
        public List<System.Web.UI.Control> Images = new List<System.Web.UI.Control>();
        public Dictionary<string, object> Extra = new Dictionary<string, object>();

        public static DirectResponse Current
        {
            get
            {
                HttpContext ctx = HttpContext.Current;
                if (ctx == null) return new DirectResponse();
                DirectResponse r = ctx.Items["Ext.Net.DirectResponse"] as DirectResponse;
                if (r == null) ctx.Items["Ext.Net.DirectResponse"] = r = new DirectResponse();
                return r;
            }
        }

        internal void AddMessage(string type, string title, string text)
        {
            Messages.Add(new Dictionary<string, string> { { "type", type }, { "title", title ?? "" }, { "text", text ?? "" } });
        }
    }

    public static partial class X
    {
        /// <summary>True for a DirectEvent, a DirectMethod call or a store read (see README).</summary>
        public static bool IsAjaxRequest
        {
            get
            {
                HttpContext ctx = HttpContext.Current;
                if (ctx == null || ctx.Request.HttpMethod != "POST") return false;
                return !string.IsNullOrEmpty(ctx.Request.Form["__DirectEvent"]) || !string.IsNullOrEmpty(ctx.Request.Form["__DirectMethod"]);
            }
        }

        public static readonly MessageBox Msg = new MessageBox();
        public static readonly MessageBox MessageBox = Msg;
        public static readonly JsHelper Js = new JsHelper();

        public static void Redirect(string url)
        {
            Redirect(url, null);
        }

        public static void Redirect(string url, string msg)
        {
            DirectResponse r = DirectResponse.Current;
            if (HttpContext.Current != null && url.StartsWith("~")) url = VirtualPathUtility.ToAbsolute(url);
            r.Redirect = url;
            if (!string.IsNullOrEmpty(msg)) r.AddMessage("wait", "", msg);
        }

        public static void AddScript(string script)
        {
            DirectResponse.Current.Script.Append(script).Append(";\n");
        }
    }

    public partial class JsHelper
    {
        public void AddScript(string script)
        {
            X.AddScript(script);
        }
    }

    public partial class MessageBox
    {
        public MessageBoxConfig Alert(string title, string msg)
        {
            return new MessageBoxConfig("alert", title, msg);
        }

        /// <summary>The message, then the client function fn is called once it is shown.</summary>
        public MessageBoxConfig Alert(string title, string msg, JFunction fn)
        {
            return new MessageBoxConfig("alert", title, msg, fn.Fn);
        }

        public MessageBoxConfig Notify(string title, string msg)
        {
            return new MessageBoxConfig("notify", title, msg);
        }

        public MessageBoxConfig Notify(NotificationConfig config)
        {
            return new MessageBoxConfig("notify", config.Title, config.Html);
        }
    }

    public partial class NotificationConfig
    {
        public string Title { get; set; }
        public string Html { get; set; }
        public int Width { get; set; }
    }

    /// <summary>A message that is shown only when Show() is called.</summary>
    public partial class MessageBoxConfig
    {
        private readonly string type, title, text, fn;

        public MessageBoxConfig(string type, string title, string text, string fn = null)
        {
            this.type = type;
            this.title = title;
            this.text = text;
            this.fn = fn;
        }

        public void Show()
        {
            DirectResponse.Current.AddMessage(type, title, text);
            if (fn != null) X.AddScript(fn + "()");
        }
    }

    /// <summary>A client function named by Fn.</summary>
    public partial class JFunction
    {
        public string Fn { get; set; }
    }
}
