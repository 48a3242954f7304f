// Stand-in for Microsoft.AspNet.SignalR (Microsoft.AspNet.SignalR.Core): the hub classes the site
// calls (Hub, GlobalHost.ConnectionManager.GetHubContext<T>(), Clients.Client(id) with
// dynamic client calls). Calls on a client are queued on its connection and delivered to the
// browser by HubModule (long polling). Only the members the site uses.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Dynamic;
using System.Linq;
using System.Security.Principal;
using System.Threading.Tasks;

namespace Microsoft.AspNet.SignalR
{
    /// <summary>A server hub; one instance per call.</summary>
    public abstract class Hub : IHub
    {
        public HubCallerContext Context { get; set; }

        public HubConnectionContext Clients { get; set; }

        public virtual Task OnConnected() { return Task.FromResult(0); }

        public virtual Task OnDisconnected(bool stopCalled) { return Task.FromResult(0); }
    }

    public interface IHub { }

    /// <summary>The connection and the user of the current call.</summary>
    public class HubCallerContext
    {
        public HubCallerContext(string connectionId, NameValueCollection queryString, IPrincipal user)
        {
            ConnectionId = connectionId;
            QueryString = queryString;
            User = user;
        }

        public string ConnectionId { get; private set; }

        public NameValueCollection QueryString { get; private set; }

        public IPrincipal User { get; private set; }
    }

    public interface IHubContext
    {
        HubConnectionContext Clients { get; }
    }

    public interface IConnectionManager
    {
        IHubContext GetHubContext<T>() where T : IHub;
    }

    public static class GlobalHost
    {
        private static readonly ConnectionManager manager = new ConnectionManager();

        public static IConnectionManager ConnectionManager { get { return manager; } }
    }

    /// <summary>Selects the connections a client call goes to.</summary>
    public class HubConnectionContext : IHubContext
    {
        private readonly string hub;

        internal HubConnectionContext(string hub)
        {
            this.hub = hub;
        }

        HubConnectionContext IHubContext.Clients { get { return this; } }

        public dynamic Client(string connectionId) { return new ClientProxy(hub, c => c.Id == connectionId); }

    }

    /// <summary>A dynamic client: each method call is queued as {H, M, A} on the chosen connections.</summary>
    internal class ClientProxy : DynamicObject
    {
        private readonly string hub;
        private readonly Func<Connection, bool> filter;

        public ClientProxy(string hub, Func<Connection, bool> filter)
        {
            this.hub = hub;
            this.filter = filter;
        }

        public override bool TryInvokeMember(InvokeMemberBinder binder, object[] args, out object result)
        {
            Dictionary<string, object> message = new Dictionary<string, object> { { "H", hub }, { "M", binder.Name }, { "A", args } };
            foreach (Connection c in Connection.All.Where(filter)) c.Enqueue(message);
            result = Task.FromResult(0);
            return true;
        }
    }

    internal class ConnectionManager : IConnectionManager
    {
        public IHubContext GetHubContext<T>() where T : IHub
        {
            return new HubConnectionContext(HubModule.HubName(typeof(T)));
        }
    }

    /// <summary>One browser connection and the messages waiting for it.</summary>
    internal class Connection
    {
        private static readonly Dictionary<string, Connection> all = new Dictionary<string, Connection>();
        private readonly Queue<object> messages = new Queue<object>();

        public string Id = Guid.NewGuid().ToString();
        public Type HubType;
        public NameValueCollection QueryString;
        public IPrincipal User;
        public DateTime LastSeen = DateTime.Now;

        public static List<Connection> All
        {
            get { lock (all) return all.Values.ToList(); }
        }

        public static void Add(Connection c) { lock (all) all[c.Id] = c; }

        public static Connection Get(string id)
        {
            Connection c;
            lock (all) return id != null && all.TryGetValue(id, out c) ? c : null;
        }

        public static bool Remove(string id) { lock (all) return all.Remove(id); }

        public void Enqueue(object message)
        {
            lock (messages)
            {
                messages.Enqueue(message);
                System.Threading.Monitor.PulseAll(messages);
            }
        }

        /// <summary>Waits up to the timeout for messages and takes all that are queued.</summary>
        public object[] Take(TimeSpan timeout)
        {
            LastSeen = DateTime.Now;
            lock (messages)
            {
                if (messages.Count == 0) System.Threading.Monitor.Wait(messages, timeout);
                object[] taken = messages.ToArray();
                messages.Clear();
                LastSeen = DateTime.Now;
                return taken;
            }
        }
    }
}
