// Ext.NET stand-in: runs DirectEvents, DirectMethods and store reads posted to a page, answers them
// with JSON, and adds the client script and the message box to ordinary page answers.
// Registered in Web.config (system.web/httpModules).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Web;
using System.Web.UI;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Ext.Net
{
    public partial class DirectRequestModule : IHttpModule
    {
        public void Init(HttpApplication app)
        {
            app.PreRequestHandlerExecute += delegate
            {
                Page page = app.Context.CurrentHandler as Page;
                if (page == null) return;
                app.Response.Charset = "utf-8";
                if (X.IsAjaxRequest) page.LoadComplete += delegate { Dispatch(page); };
                page.PreRenderComplete += delegate { Answer(page); };
            };
            app.EndRequest += delegate
            {
                // Response.Redirect during a DirectEvent or DirectMethod is answered as a redirect effect.
                if (!X.IsAjaxRequest || app.Response.StatusCode != 302) return;
                string location = app.Response.RedirectLocation;
                app.Response.ClearContent();
                app.Response.StatusCode = 200;
                app.Response.RedirectLocation = null;
                app.Response.ContentType = "application/json";
                app.Response.Write(JsonConvert.SerializeObject(new { success = true, redirect = location, messages = new object[0] }));
            };
            app.PostRequestHandlerExecute += delegate
            {
                string json = app.Context.Items["Ext.Net.Answer"] as string;
                // A handler that sent a file itself (and suppressed the rest) keeps its answer.
                if (json == null || app.Response.SuppressContent) return;
                app.Response.Clear();
                app.Response.ContentType = "application/json";
                app.Response.Write(json);
            };
        }

        public void Dispose() { }

        /// <summary>Finds a control by its ID anywhere in the page, user controls included.</summary>
        public static Control Find(Control root, string id)
        {
            if (root.ID == id || root.UniqueID == id) return root;
            foreach (Control c in root.Controls)
            {
                Control found = Find(c, id);
                if (found != null) return found;
            }
            return null;
        }

        private static void Dispatch(Page page)
        {
            HttpRequest req = page.Request;
            string ev = req.Form["__DirectEvent"];
            if (!string.IsNullOrEmpty(ev))
            {
                int dot = ev.LastIndexOf('.');
                string id = dot < 0 ? ev : ev.Substring(0, dot);
                string name = dot < 0 ? "Click" : ev.Substring(dot + 1);
                Component target = Find(page, id) as Component;
                if (target == null) throw new HttpException(404, "No control " + id);
                target.FireDirectEvent(name, new DirectEventArgs(name, req.Form["__ExtraParams"]));
                return;
            }
            string method = req.Form["__DirectMethod"];
            object owner = page;
            int mdot = method.LastIndexOf('.');
            if (mdot > 0)
            {
                owner = Find(page, method.Substring(0, mdot));
                method = method.Substring(mdot + 1);
                if (owner == null) throw new HttpException(404, "No control " + req.Form["__DirectMethod"]);
            }
            MethodInfo mi = owner.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.FlattenHierarchy)
                .FirstOrDefault(m => m.Name == method && m.IsDefined(typeof(DirectMethodAttribute), true));
            if (mi == null) throw new HttpException(404, "No DirectMethod " + method);
            JArray args = string.IsNullOrEmpty(req.Form["__DirectArgs"]) ? new JArray() : (JArray)DirectEventArgs.Parse(req.Form["__DirectArgs"]);
            ParameterInfo[] ps = mi.GetParameters();
            object[] values = new object[ps.Length];
            for (int i = 0; i < ps.Length; i++)
            {
                if (i >= args.Count || args[i].Type == JTokenType.Null) values[i] = ps[i].ParameterType.IsValueType ? Activator.CreateInstance(ps[i].ParameterType) : null;
                else if (ps[i].ParameterType == typeof(string)) values[i] = args[i].Type == JTokenType.String ? (string)args[i] : args[i].ToString(Formatting.None);
                else values[i] = args[i].ToObject(ps[i].ParameterType);
            }
            try
            {
                DirectResponse.Current.Result = mi.Invoke(mi.IsStatic ? null : owner, values);
            }
            catch (TargetInvocationException ex)
            {
                // An exception thrown by the invoked DirectMethod is rethrown here with its
                // original stack trace, so it reaches ASP.NET as an ordinary failed request.
                // Ext.NET instead catches handler exceptions and answers with success false and an
                // error message, which its client shows as a request failure.
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(ex.InnerException).Throw();
            }
        }

        private static void Answer(Page page)
        {
            DirectResponse r = DirectResponse.Current;
            if (!X.IsAjaxRequest)
            {
                Control host = (Control)page.Form ?? page;
                host.Controls.AddAt(0, new ClientBlock());
                return;
            }
            Dictionary<string, object> answer = new Dictionary<string, object>();
            // In this stub success is always true, because a failure is never written into the
            // answer. In Ext.NET a failed DirectEvent or DirectMethod answers with success false.
            answer["success"] = true;
            answer["result"] = r.Result;
            answer["messages"] = r.Messages;
            if (r.Redirect != null) answer["redirect"] = r.Redirect;
            if (r.Script.Length > 0) answer["script"] = r.Script.ToString();
            Dictionary<string, string> updates = new Dictionary<string, string>();
            foreach (Component c in r.Changed.Where(c => !r.Changed.Any(o => o != c && IsInside(c, o))))
            {
                if (!c.Visible || c.Page == null) continue;
                StringWriter sw = new StringWriter();
                c.RenderControl(new HtmlTextWriter(sw));
                updates[c.ClientID] = sw.ToString();
            }
            foreach (Control c in r.Images)
            {
                StringWriter sw = new StringWriter();
                c.RenderControl(new HtmlTextWriter(sw));
                updates[c.ClientID] = sw.ToString();
            }
            answer["updates"] = updates;
            foreach (KeyValuePair<string, object> kv in r.Extra) answer[kv.Key] = kv.Value;
            HttpContext.Current.Items["Ext.Net.Answer"] = JsonConvert.SerializeObject(answer);
        }

        private static bool IsInside(Control c, Control outer)
        {
            for (Control p = c.Parent; p != null; p = p.Parent) if (p == outer) return true;
            return false;
        }

        /// <summary>The client script of the stand-in and the box that shows queued messages (their text is HTML, as in a message box).</summary>
        private class ClientBlock : Control
        {
            protected override void Render(HtmlTextWriter w)
            {
                DirectResponse r = DirectResponse.Current;
                StringBuilder sb = new StringBuilder();
                sb.Append("<div id=\"ext-msg\" class=\"x-msg\" style=\"border:1px solid #5b8fd0;background:#eef4fc\">");
                foreach (Dictionary<string, string> m in r.Messages)
                    sb.Append("<div class=\"x-msg-" + m["type"] + "\"><b>" + HttpUtility.HtmlEncode(m["title"]) + "</b> " + m["text"] + "</div>");
                sb.Append("</div>\n<script>\n").Append(Script);
                Proxies(sb, Page, "");
                foreach (UserControl uc in UserControls(Page))
                {
                    sb.Append("App.direct." + uc.ID + "=App.direct." + uc.ID + "||{};\n");
                    Proxies(sb, uc, uc.ID + ".");
                }
                if (r.Script.Length > 0) sb.Append("window.addEventListener('load',function(){").Append(r.Script).Append("});\n");
                if (r.Redirect != null) sb.Append("location.href=" + JsonConvert.SerializeObject(r.Redirect) + ";\n");
                sb.Append("</script>");
                w.Write(sb.ToString());
            }

            private static void Proxies(StringBuilder sb, Control owner, string prefix)
            {
                foreach (MethodInfo mi in owner.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.FlattenHierarchy).Where(m => m.IsDefined(typeof(DirectMethodAttribute), true)))
                    sb.Append("App.direct." + prefix + mi.Name + "=function(){return Ext.net.directMethod('" + prefix + mi.Name + "',arguments);};\n");
            }

            private static IEnumerable<UserControl> UserControls(Control c)
            {
                foreach (Control child in c.Controls)
                {
                    if (child is UserControl && child.ID != null) yield return (UserControl)child;
                    foreach (UserControl uc in UserControls(child)) yield return uc;
                }
            }

            private const string Script =
                "var App=window.App||{};App.direct=App.direct||{};var Ext={net:{}};\n" +
                "Ext.net.post=function(extra){var f=document.forms[0];var d=new URLSearchParams(f?new FormData(f):undefined);" +
                "var rs={};document.querySelectorAll('li[data-record]>input[type=checkbox]:checked').forEach(function(c){(rs[c.name]=rs[c.name]||[]).push(JSON.parse(c.parentNode.dataset.record));});" +
                "for(var n in rs)d.set(n.replace(/_checked$/,'_records'),JSON.stringify(rs[n]));for(var k in extra)d.set(k,extra[k]);return fetch(location.href,{method:'POST',body:d,credentials:'same-origin'})" +
                ".then(function(r){var c=r.headers.get('Content-Disposition');return c&&/attachment/i.test(c)?r.blob().then(function(b){Ext.net.save(b,c);}):r.json().then(Ext.net.apply);});};\n" +
                // an answer that is a file is saved as a download under the name it gives
                "Ext.net.save=function(b,c){var a=document.createElement('a');a.href=URL.createObjectURL(b);" +
                "a.download=decodeURIComponent((/filename\\*?=(?:UTF-8'')?\"?([^\";]+)/i.exec(c)||[])[1]||'download');document.body.appendChild(a);a.click();a.remove();};\n" +
                "Ext.net.apply=function(a){for(var id in a.updates||{}){var e=document.getElementById(id);if(!e){document.body.insertAdjacentHTML('beforeend',a.updates[id]);continue;}" +
                "var old={};e.querySelectorAll('select').forEach(function(s){old[s.id]=s.innerHTML;});e.outerHTML=a.updates[id];" +
                "document.querySelectorAll('#'+id+' select[data-keep-options]').forEach(function(s){var v=s.value;if(old[s.id]){s.innerHTML=old[s.id];s.value=v;}});}" +
                "Ext.net.show(a.messages||[]);if(a.script)eval(a.script);if(a.redirect)location.href=a.redirect;return a.result;};\n" +
                // an answer without messages (e.g. the list read after a save) leaves the shown ones
                "Ext.net.show=function(ms){var b=document.getElementById('ext-msg');if(ms.length)b.innerHTML='';ms.forEach(function(m){var d=document.createElement('div');" +
                "d.className='x-msg-'+m.type;d.innerHTML='<b></b> '+m.text;d.firstChild.textContent=m.title||'';b.appendChild(d);});};\n" +
                "Ext.Msg={alert:function(t,m){Ext.net.show([{type:'alert',title:t,text:m}]);}};\n" +
                "Ext.net.directEvent=function(id,name,extra){return Ext.net.post({__DirectEvent:id+'.'+name,__ExtraParams:JSON.stringify(extra||{})});};\n" +
                "Ext.net.directMethod=function(name,args){return Ext.net.post({__DirectMethod:name,__DirectArgs:JSON.stringify([].slice.call(args))});};\n";
        }
    }
}
