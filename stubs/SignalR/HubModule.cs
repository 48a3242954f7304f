// Stand-in for Microsoft.AspNet.SignalR (the hub pipeline mapped under ~/signalr): an HttpModule,
// registered in Web.config, that serves the hubs to browsers by long polling:
//   GET  signalr/hubs                          client script ($.connection.<hub>.client/.server, $.connection.hub.start/stop)
//   POST signalr/connect?hubs=chatHub&<qs>     new connection, OnConnected of each hub → {"ConnectionId"}
//   POST signalr/send  connectionId, data={"H":hub,"M":method,"A":[args]} → {"R":result}
//   GET  signalr/poll?connectionId=            waits up to 20 s → {"M":[{"H","M","A"}...]} ({"disconnected":true} when unknown)
//   POST signalr/abort?connectionId=           OnDisconnected(true)
// Connections not polled for 60 s are dropped with OnDisconnected(false).
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;
using System.Web;
using System.Web.Script.Serialization;

namespace Microsoft.AspNet.SignalR
{
    /// <summary>
    /// Only the class name is used for the client name, so a HubName attribute on a hub is ignored,
    /// unlike SignalR, which uses that attribute's name when it is present. This holds for the
    /// client script, for connect and for matching the hub named in a send.
    /// </summary>
    public class HubModule : IHttpModule
    {
        private static readonly JavaScriptSerializer json = new JavaScriptSerializer();

        public void Init(HttpApplication app)
        {
            app.PostAuthenticateRequest += delegate
            {
                HttpContext ctx = app.Context;
                string path = ctx.Request.AppRelativeCurrentExecutionFilePath ?? "";
                if (!path.StartsWith("~/signalr/", StringComparison.OrdinalIgnoreCase)) return;
                Sweep();
                ctx.Response.ContentType = "application/json";
                ctx.Response.Cache.SetNoStore();
                object answer = Serve(ctx, path.Substring("~/signalr/".Length).ToLowerInvariant());
                if (answer is string) ctx.Response.Write((string)answer);
                else ctx.Response.Write(json.Serialize(answer));
                app.CompleteRequest();
            };
        }

        public void Dispose() { }

        private static object Serve(HttpContext ctx, string action)
        {
            HttpRequest req = ctx.Request;
            Connection c = Connection.Get(req["connectionId"]);
            switch (action)
            {
                case "hubs":
                    ctx.Response.ContentType = "application/javascript";
                    return Script(VirtualPathUtility.ToAbsolute("~/signalr/"));
                case "connect":
                    c = new Connection { QueryString = new NameValueCollection(req.QueryString), User = ctx.User };
                    Connection.Add(c);
                    foreach (Type t in Hubs().Where(t => ("," + req.QueryString["hubs"] + ",").IndexOf("," + HubName(t) + ",", StringComparison.OrdinalIgnoreCase) >= 0))
                        Wait(Create(t, c, ctx).OnConnected());
                    return new Dictionary<string, object> { { "ConnectionId", c.Id } };
                case "poll":
                    if (c == null) return new Dictionary<string, object> { { "disconnected", true } };
                    return new Dictionary<string, object> { { "M", c.Take(TimeSpan.FromSeconds(20)) } };
                case "send":
                    if (c == null) return new Dictionary<string, object> { { "disconnected", true } };
                    return new Dictionary<string, object> { { "R", Invoke(ctx, c, json.Deserialize<Dictionary<string, object>>(req.Form["data"])) } };
                case "abort":
                    Drop(c, ctx, true);
                    return new Dictionary<string, object>();
            }
            ctx.Response.StatusCode = 404;
            return new Dictionary<string, object>();
        }

        /// <summary>Runs a hub method the browser asked for (name without regard to case, by argument count).</summary>
        private static object Invoke(HttpContext ctx, Connection c, Dictionary<string, object> data)
        {
            Type type = Hubs().First(t => string.Equals(HubName(t), (string)data["H"], StringComparison.OrdinalIgnoreCase));
            object[] args = ((System.Collections.ArrayList)data["A"]).ToArray();
            MethodInfo m = type.GetMethods(BindingFlags.Public | BindingFlags.Instance).First(x => x.DeclaringType != typeof(Hub) && x.DeclaringType != typeof(object)
                && string.Equals(x.Name, (string)data["M"], StringComparison.OrdinalIgnoreCase) && x.GetParameters().Length == args.Length);
            ParameterInfo[] ps = m.GetParameters();
            for (int i = 0; i < args.Length; i++) args[i] = json.ConvertToType(args[i], ps[i].ParameterType);
            object result = m.Invoke(Create(type, c, ctx), args);
            Task task = result as Task;
            if (task == null) return result;
            Wait(task);
            PropertyInfo r = task.GetType().GetProperty("Result");
            return r == null ? null : r.GetValue(task, null);
        }

        private static Hub Create(Type type, Connection c, HttpContext ctx)
        {
            Hub hub = (Hub)Activator.CreateInstance(type);
            hub.Context = new HubCallerContext(c.Id, c.QueryString, ctx != null && ctx.User != null ? ctx.User : c.User);
            hub.Clients = new HubConnectionContext(HubName(type));
            return hub;
        }

        private static void Drop(Connection c, HttpContext ctx, bool stopCalled)
        {
            if (c == null || !Connection.Remove(c.Id)) return;
            foreach (Type t in Hubs()) Wait(Create(t, c, ctx).OnDisconnected(stopCalled));
        }

        private static void Sweep()
        {
            foreach (Connection c in Connection.All.Where(x => x.LastSeen < DateTime.Now.AddSeconds(-60))) Drop(c, null, false);
        }

        /// <summary>
        /// Every hub task is waited on synchronously, holding the request thread until OnConnected,
        /// OnDisconnected or the hub method finishes. SignalR itself runs these asynchronously
        /// without blocking the request.
        /// </summary>
        private static void Wait(Task t)
        {
            if (t != null) t.Wait();
        }

        private static List<Type> hubs;

        /// <summary>The hub classes of the loaded assemblies.</summary>
        private static List<Type> Hubs()
        {
            if (hubs == null)
            {
                hubs = AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic).SelectMany(a =>
                {
                    try { return a.GetTypes(); }
                    catch (ReflectionTypeLoadException e) { return e.Types.Where(t => t != null).ToArray(); }
                }).Where(t => t.IsSubclassOf(typeof(Hub)) && !t.IsAbstract).ToList();
            }
            return hubs;
        }

        /// <summary>A hub's client name: the class name with a lower-case first letter (ChatHub → chatHub).</summary>
        internal static string HubName(Type t)
        {
            return char.ToLowerInvariant(t.Name[0]) + t.Name.Substring(1);
        }

        private static string Script(string root)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("(function(){var root=").Append(json.Serialize(root)).Append(";var $=window.$=window.$||{};");
            sb.Append("function ajax(m,u,b,ok,fail){var x=new XMLHttpRequest();x.open(m,root+u,true);x.setRequestHeader('Content-Type','application/x-www-form-urlencoded');")
              .Append("x.onreadystatechange=function(){if(x.readyState!=4)return;if(x.status==200){ok&&ok(JSON.parse(x.responseText||'{}'));}else if(fail){fail(x);}};x.send(b);}");
            sb.Append("function q(o){var s=[];for(var k in o){s.push(encodeURIComponent(k)+'='+encodeURIComponent(o[k]));}return s.join('&');}");
            sb.Append("var hub={id:null,qs:{},start:function(){var h=this,cbs=[],names=[];for(var n in $.connection){if(n!='hub')names.push(n);}var o={hubs:names.join(',')};for(var k in h.qs)o[k]=h.qs[k];")
              .Append("ajax('POST','connect?'+q(o),'',function(r){h.id=r.ConnectionId;poll();for(var i=0;i<cbs.length;i++)cbs[i]();});return {done:function(f){cbs.push(f);return this;}};},")
              .Append("stop:function(){if(hub.id)ajax('POST','abort?connectionId='+encodeURIComponent(hub.id),'');hub.id=null;}};");
            sb.Append("function poll(){if(!hub.id)return;ajax('GET','poll?connectionId='+encodeURIComponent(hub.id),null,function(r){if(r.disconnected){hub.start();return;}")
              .Append("for(var i=0;i<(r.M||[]).length;i++){var m=r.M[i],c=$.connection[m.H],f=c&&c.client[m.M];if(f)f.apply(c.client,m.A);}setTimeout(poll,0);},function(){setTimeout(poll,5000);});}");
            sb.Append("function call(h,m,a){var cbs=[];ajax('POST','send',q({connectionId:hub.id,data:JSON.stringify({H:h,M:m,A:Array.prototype.slice.call(a)})}),function(r){for(var i=0;i<cbs.length;i++)cbs[i](r.R);});return {done:function(f){cbs.push(f);return this;}};}");
            sb.Append("$.connection={hub:hub};");
            foreach (Type t in Hubs())
            {
                string name = HubName(t);
                sb.Append("$.connection.").Append(name).Append("={client:{},server:{}};");
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly).Where(x => !x.IsSpecialName && !x.IsVirtual))
                {
                    string method = char.ToLowerInvariant(m.Name[0]) + m.Name.Substring(1);
                    sb.Append("$.connection.").Append(name).Append(".server.").Append(method)
                      .Append("=function(){return call('").Append(name).Append("','").Append(method).Append("',arguments);};");
                }
            }
            sb.Append("window.addEventListener&&window.addEventListener('unload',function(){hub.stop();});})();");
            return sb.ToString();
        }
    }
}
