// Stand-in for the external WMS web service (the WebServiceUrlWms setting, e.g. http://127.0.0.1:8076/wms/api/),
// which can't be had here. It listens on the address the setting names (read from the settings file given
// as the first argument) and keeps the SKUs it is sent in a JSON file (second argument):
//   POST <base><methodcreate> {"skuList":[{"skuCode":..,"skuName":..,...}]}  records (or replaces) each SKU;
//        answers {"code":"0","msg":..,"data":[codes]}, or code "1" when the list is empty or a SKU has no skuCode.
//   GET  <base>sku/list                 the recorded SKUs;  GET <base>sku/get?skuCode=X  one SKU (code "1" when unknown).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Xml;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace WmsServer
{
    public static class Program
    {
        private static string store;
        private static string createPath;

        public static void Main(string[] args)
        {
            XmlDocument config = new XmlDocument();
            config.Load(args.Length > 0 ? args[0] : "src/App_Code/Config.xml");
            store = args.Length > 1 ? args[1] : "wms-sku.json";
            string baseUrl = Setting(config, "WebServiceUrlWms", "http://127.0.0.1:8076/wms/api/");
            createPath = new Uri(new Uri(baseUrl), Setting(config, "methodcreate", "sku/create")).AbsolutePath;
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add(baseUrl.EndsWith("/") ? baseUrl : baseUrl + "/");
            listener.Start();
            Console.WriteLine("WMS stand-in: " + baseUrl);
            while (true)
            {
                HttpListenerContext ctx = listener.GetContext();
                try
                {
                    Answer(ctx, baseUrl);
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex);
                    Write(ctx, new { code = "-1", msg = ex.Message });
                }
                finally
                {
                    ctx.Response.Close();
                }
            }
        }

        private static string Setting(XmlDocument config, string key, string fallback)
        {
            XmlElement e = config.SelectSingleNode("appSettings/add[@key='" + key + "']") as XmlElement;
            return e == null ? fallback : e.GetAttribute("value");
        }

        private static void Answer(HttpListenerContext ctx, string baseUrl)
        {
            string path = ctx.Request.Url.AbsolutePath;
            Dictionary<string, JObject> skus = Load();
            if (ctx.Request.HttpMethod == "POST" && path == createPath)
            {
                string body = new StreamReader(ctx.Request.InputStream, Encoding.UTF8).ReadToEnd();
                JArray list = JObject.Parse(body)["skuList"] as JArray;
                if (list == null || list.Count == 0 || list.Any(s => string.IsNullOrEmpty((string)s["skuCode"])))
                {
                    Write(ctx, new { code = "1", msg = "skuList 为空或 SKU 缺少 skuCode" });
                    return;
                }
                foreach (JObject sku in list.OfType<JObject>())
                {
                    sku["receivedAt"] = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                    skus[(string)sku["skuCode"]] = sku;
                }
                File.WriteAllText(store, JsonConvert.SerializeObject(skus.Values, Newtonsoft.Json.Formatting.Indented));
                Write(ctx, new { code = "0", msg = "已接收 " + list.Count + " 个 SKU", data = list.Select(s => (string)s["skuCode"]) });
            }
            else if (path.EndsWith("/sku/list"))
            {
                Write(ctx, new { code = "0", data = skus.Values });
            }
            else if (path.EndsWith("/sku/get"))
            {
                JObject sku;
                string code = ctx.Request.QueryString["skuCode"] ?? "";
                if (skus.TryGetValue(code, out sku)) Write(ctx, new { code = "0", data = sku });
                else Write(ctx, new { code = "1", msg = "SKU " + code + " 不存在" });
            }
            else
            {
                ctx.Response.StatusCode = 404;
                Write(ctx, new { code = "404", msg = "unknown method " + path });
            }
        }

        private static Dictionary<string, JObject> Load()
        {
            Dictionary<string, JObject> skus = new Dictionary<string, JObject>();
            if (File.Exists(store))
                foreach (JObject sku in JArray.Parse(File.ReadAllText(store)).OfType<JObject>()) skus[(string)sku["skuCode"]] = sku;
            return skus;
        }

        private static void Write(HttpListenerContext ctx, object answer)
        {
            byte[] data = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(answer));
            ctx.Response.ContentType = "application/json; charset=utf-8";
            ctx.Response.OutputStream.Write(data, 0, data.Length);
        }
    }
}
