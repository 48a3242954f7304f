using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace ALSAREL.Tests.Site
{
    /// <summary>
    /// A user of the running site: one cookie jar, pages fetched without following redirects,
    /// DirectEvents and DirectMethods posted in the stand-in's request forms (README).
    /// </summary>
    public class SiteClient
    {
        public static readonly string Url = Environment.GetEnvironmentVariable("ALSAREL_URL") ?? "http://127.0.0.1:8080/";
        public static readonly string Root = Environment.GetEnvironmentVariable("ALSAREL_SITE") ?? "src";

        public readonly CookieContainer Cookies = new CookieContainer();
        private readonly HttpClient http;

        public SiteClient()
        {
            http = new HttpClient(new HttpClientHandler { CookieContainer = Cookies, AllowAutoRedirect = false }) { BaseAddress = new Uri(Url) };
        }

        public HttpResponseMessage Get(string path)
        {
            return http.GetAsync(path).Result;
        }

        public string Location(string path)
        {
            HttpResponseMessage r = Get(path);
            return r.Headers.Location == null ? null : r.Headers.Location.ToString();
        }

        /// <summary>Posts the fields as a form and returns the answer as it is.</summary>
        public HttpResponseMessage Raw(string path, object fields)
        {
            Dictionary<string, string> form = Fields(fields);
            form["__EVENTTARGET"] = "";
            return http.PostAsync(path, new FormUrlEncodedContent(form)).Result;
        }

        public JObject Post(string path, IDictionary<string, string> form)
        {
            if (!form.ContainsKey("__EVENTTARGET")) form["__EVENTTARGET"] = "";
            HttpResponseMessage r = http.PostAsync(path, new FormUrlEncodedContent(form)).Result;
            string body = r.Content.ReadAsStringAsync().Result;
            if (r.Content.Headers.ContentType == null || r.Content.Headers.ContentType.MediaType != "application/json")
                throw new InvalidOperationException(path + " answered " + (int)r.StatusCode + ": " + body);
            return JObject.Parse(body);
        }

        public JObject DirectEvent(string path, string target, object fields = null, object extraParams = null)
        {
            Dictionary<string, string> form = Fields(fields);
            form["__DirectEvent"] = target;
            if (extraParams != null) form["__ExtraParams"] = JsonConvert.SerializeObject(extraParams);
            return Post(path, form);
        }

        public JObject DirectMethod(string path, string method, object[] args, object fields = null)
        {
            Dictionary<string, string> form = Fields(fields);
            form["__DirectMethod"] = method;
            form["__DirectArgs"] = JsonConvert.SerializeObject(args ?? new object[0]);
            return Post(path, form);
        }

        public const string PersonalTask = "SiteManagement/PersonalizedManagement/PersonalTask.aspx";

        /// <summary>The user's pending task of a business record, as 个人任务 lists it (null: none).</summary>
        public JToken Task(string recordGUID)
        {
            return DirectEvent(PersonalTask, "sreTask.Read")["data"].SingleOrDefault(t => (string)t["RecordGUID"] == recordGUID);
        }

        /// <summary>Sends a pending task on (or back) from 个人任务; "" when done, else the reason.</summary>
        public string RunTask(JToken task, bool sendBack = false)
        {
            return (string)DirectMethod(PersonalTask, "RunTask", new object[] { (int)task["TaskID"], sendBack })["result"];
        }

        private static Dictionary<string, string> Fields(object fields)
        {
            Dictionary<string, string> form = new Dictionary<string, string>();
            if (fields != null)
                foreach (var p in fields.GetType().GetProperties()) form[p.Name] = Convert.ToString(p.GetValue(fields, null));
            return form;
        }

        public static string Messages(JObject answer)
        {
            return string.Join("\n", answer["messages"].Select(m => (string)m["text"]));
        }

        public static string ConfigFile
        {
            get { return Path.Combine(Root, "App_Code", "Config.xml"); }
        }

        /// <summary>The external WMS address the site is set to (WebServiceUrlWms).</summary>
        public static string WmsUrl
        {
            get { return System.Xml.Linq.XDocument.Load(ConfigFile).Root.Elements("add").First(e => (string)e.Attribute("key") == "WebServiceUrlWms").Attribute("value").Value; }
        }

        /// <summary>Registers the server the way a user does, if it is not yet registered.</summary>
        public static void EnsureRegistered()
        {
            SiteClient c = new SiteClient();
            if (c.Location("Frame/DefaultSwitch.aspx") == "/Frame/WebRegist.aspx")
                c.DirectEvent("Frame/WebRegist.aspx", "btnRegist.Click");
        }

        /// <summary>A registered server and a user signed in with the given account and password.</summary>
        public static SiteClient SignedIn(string account, string password)
        {
            EnsureRegistered();
            SiteClient c = new SiteClient();
            JObject answer = c.DirectEvent("Frame/Login.aspx", "btnSubmit.Click", new { txtUserName = account, txtPassword = password });
            if ((string)answer["redirect"] != "DefaultSwitch.aspx") throw new InvalidOperationException(Messages(answer));
            return c;
        }
    }
}
